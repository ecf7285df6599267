/*
 * Serializable pair of a TransformData snapshot and a Ray. The constructors either take a
 * ready-made ray or build one that starts at the snapshot's position and points along a given
 * forward vector.
 */
using System;
using UnityEngine;

namespace LanroTra.Utility.HelperClasses
{
    [Serializable]
    public struct TransformDataWithDirection
    {
        [SerializeField] private TransformData transformData;
        [SerializeField] private Ray ray;

        public TransformData TransformData => transformData;
        public Ray Ray => ray;
        
        public TransformDataWithDirection(TransformData transformData, Ray ray)
        {
            this.transformData = transformData;
            this.ray = ray;
        }
        
        public TransformDataWithDirection(TransformData transformData, Vector3 forwardVector)
        {
            this.transformData = transformData;
            // Unity's Ray normalizes its direction, so the stored forward vector has length 1
            // whatever length was passed in.
            this.ray = new Ray(transformData.Position, forwardVector);
        }
        
        public TransformDataWithDirection(Vector3 position, Quaternion rotation, Vector3 localScale, Ray ray)
        {
            transformData = new TransformData(position, rotation, localScale);
            this.ray = ray;
        }
        
        public TransformDataWithDirection(Vector3 position, Quaternion rotation, Vector3 localScale, Vector3 forwardVector)
        {
            transformData = new TransformData(position, rotation, localScale);
            this.ray = new Ray(position,forwardVector);
        }
    }
}
