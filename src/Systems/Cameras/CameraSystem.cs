/*
 * Exposes the UI and main cameras, shakes a camera with DOTween, and maps a point seen by the main
 * camera to the same screen spot in the UI camera's world space. A shake tweens position and
 * rotation together in one sequence. The sequence id is the camera, so a new shake can end the
 * previous one, and the starting pose is restored on completion.
 */
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Cameras
{
    [DisallowMultipleComponent]
    public class CameraSystem : BaseSystem<CameraSystem>
    {
        [SerializeField]
        private Camera uiCamera;

        [SerializeField]
        private Camera mainCamera;
        
        public Camera UICamera => uiCamera;

        public Camera MainCamera => mainCamera;

        public void Shake(Camera camera = null, float duration = 1f, float strength = 0.25f, int vibrato = 25, int randomness = 90, bool fadeOut = true)
        {
            if (camera == null)
            {
                camera = mainCamera;
            }

            // A shake still running on this camera is completed first, so it puts the camera back
            // before the pose is captured.
            DOTween.Kill(camera, true);

            var startPos = camera.transform.localPosition;
            var startRot = camera.transform.localRotation;
            // Rotation uses randomness plus 25, so the default 90 becomes 115 for the rotation.
            DOTween.Sequence().SetId(camera)
                .Append(camera.transform.DOShakePosition(duration, strength, vibrato, randomness, false, fadeOut))
                .Join(camera.transform.DOShakeRotation(duration, strength, vibrato, randomness + 25, fadeOut))
                .OnComplete(() =>
                {
                    camera.transform.localPosition = startPos;
                    camera.transform.localRotation = startRot;
                });
        }

        public Vector3 FromMainWorldPointToUIWorldPoint(Vector3 position)
        {
            Vector3 viewportPoint = mainCamera.WorldToViewportPoint(position);

            Vector3 uiWorldPosition = uiCamera.ViewportToWorldPoint(viewportPoint);
            // Setting z to 0 puts the result on the z = 0 plane, whatever depth the viewport point
            // had.
            uiWorldPosition.z = 0;
            return uiWorldPosition;
        }
    }
}
