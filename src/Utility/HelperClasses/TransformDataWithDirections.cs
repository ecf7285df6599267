/*
 * Serializable TransformData snapshot with up, right and forward vectors stored exactly as given;
 * nothing checks that they match the rotation or are normalized.
 */
using System;
using UnityEngine;

namespace LanroTra.Utility.HelperClasses
{
    [Serializable]
    public struct TransformDataWithDirections
    {
        [SerializeField] private TransformData transformData;
        /// <summary>
        /// Unlike the single-direction struct, these are plain Vector3 values kept as passed in,
        /// not wrapped in a Ray.
        /// </summary>
        [SerializeField] private Vector3 up;
        [SerializeField] private Vector3 right;
        [SerializeField] private Vector3 forward;

        public TransformData TransformData => transformData;
        public Vector3 Up => up;
        public Vector3 Right => right;
        public Vector3 Forward => forward;
        
        public TransformDataWithDirections(TransformData transformData, Vector3 up, Vector3 right, Vector3 forward)
        {
            this.transformData = transformData;
            this.up = up;
            this.right = right;
            this.forward = forward;
        }
        
        public TransformDataWithDirections(Vector3 position, Quaternion rotation, Vector3 localScale, Vector3 up, Vector3 right, Vector3 forward)
        {
            // Builds the snapshot from raw parts, the same as passing a new TransformData to the
            // other constructor.
            transformData = new TransformData(position, rotation, localScale);
            this.up = up;
            this.right = right;
            this.forward = forward;
        }
    }
}
