/*
 * Takes snapshots of a Transform into the helper structs. Plain TransformData can be taken in
 * world space, in local space, or in world space with lossy scale. A snapshot can also carry a
 * forward ray or the up, right and forward vectors. Each variant with directions builds its
 * TransformData through the matching plain getter, so the space and scale choices stay consistent.
 * The direction vectors in every variant come from transform.forward, up and right, which are
 * world-space axes even in the local variants.
 */
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class TransformExtentions
    {
        /// <summary>
        /// Pairs world position and rotation with localScale, not lossyScale.
        /// </summary>
        public static TransformData GetTransformData(this Transform transform) =>
            new TransformData(transform.position, transform.rotation, transform.localScale);
        
        public static TransformData GetLocalTransformData(this Transform transform) =>
            new TransformData(transform.localPosition, transform.localRotation, transform.localScale);
        
        public static TransformData GetTransformDataWithLossyScale(this Transform transform) =>
            new TransformData(transform.position, transform.rotation, transform.lossyScale);
        
        public static TransformDataWithDirection GetTransformDataWithDirection(this Transform transform) =>
            new TransformDataWithDirection(transform.GetTransformData(), transform.forward);
        
        /// <summary>
        /// The ray starts at localPosition but points along the world-space forward axis.
        /// </summary>
        public static TransformDataWithDirection GetLocalTransformDataWithDirection(this Transform transform) =>
            new TransformDataWithDirection(transform.GetLocalTransformData(), transform.forward);
        
        public static TransformDataWithDirection GetTransformDataWithDirectionAndLossyScale(this Transform transform) =>
            new TransformDataWithDirection(transform.GetTransformDataWithLossyScale(), transform.forward);

        public static TransformDataWithDirections GetTransformDataWithDirections(this Transform transform) =>
            new TransformDataWithDirections(transform.GetTransformData(), transform.up, transform.right, transform.forward);
        
        public static TransformDataWithDirections GetLocalTransformDataWithDirections(this Transform transform) =>
            new TransformDataWithDirections(transform.GetLocalTransformData(), transform.up, transform.right, transform.forward);
        
        public static TransformDataWithDirections GetTransformDataWithDirectionsAndLossyScale(this Transform transform) =>
            new TransformDataWithDirections(transform.GetTransformDataWithLossyScale(), transform.up, transform.right, transform.forward);
    }
}
