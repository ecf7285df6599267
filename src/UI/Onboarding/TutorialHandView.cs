/*
 * Animates the tutorial hand. PlayLinking puts it at the first path point and loops the hand rect
 * along the path. PlayClicking places it at a point and starts a yoyo loop on the hand rect.
 * InvertX mirrors the hand horizontally.
 */
using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using UnityEngine;

namespace LanroTra.UI.Onboarding
{
    public class TutorialHandView : MonoBehaviour
    {
        [SerializeField] private RectTransform _HandRect;

        public void PlayLinking(List<Vector2> pathPoints, CancellationToken cancellationToken)
        {
            // Points become Vector3 with z = 0; the list needs at least one point, since index 0
            // is read.
            var worldPositions = pathPoints.ConvertAll(point => (Vector3)point);

            transform.localPosition = worldPositions[0];

            // One pass along the path takes 5 seconds at a constant speed and loops without end;
            // SetLink kills the tween when this object is destroyed.
            _HandRect.DOLocalPath(worldPositions.ToArray(), 5)
                .SetLoops(-1)
                .SetLink(gameObject)
                .SetEase(Ease.Linear);
        }

        public void PlayClicking(Vector2 position)
        {
            transform.localPosition = position;

            _HandRect.DOAnchorPos(Vector2.zero, 0.5f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetRelative()
                .SetLink(gameObject)
                .SetEase(Ease.InOutSine);
        }

        public void SetCanvasRendererCamera()
        {
            
        }

        private void OnDestroy()
        {
            gameObject.SetActive(false);
        }

        public void InvertX(bool invertX)
        {
            // Only the sign of the x scale is chosen; y and z keep their current values, and any
            // other x magnitude becomes 1.
            _HandRect.localScale =
                invertX
                    ? new Vector3(-1, _HandRect.transform.localScale.y,
                        _HandRect.transform.localScale.z)
                    : new Vector3(1, _HandRect.transform.localScale.y,
                        _HandRect.transform.localScale.z);

        }
    }
}
