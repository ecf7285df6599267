/*
 * Value type set once through its constructor; its three private fields are serialized by Unity,
 * and Position exposes the first of them.
 */
using System;
using UnityEngine;

namespace LanroTra.Utility.HelperClasses
{
    /// <summary>
    /// Serializable snapshot of a transform's position, rotation and local scale.
    /// </summary>
    [Serializable]
    public struct TransformData
    {
        [SerializeField] private Vector3 position;
        [SerializeField] private Quaternion rotation;
        [SerializeField] private Vector3 localScale;

        public Vector3 Position => position;

        public TransformData(Vector3 position, Quaternion rotation, Vector3 localScale)
        {
            this.position = position;
            this.rotation = rotation;
            this.localScale = localScale;
        }
    }
}
