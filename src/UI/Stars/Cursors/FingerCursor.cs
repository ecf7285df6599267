/*
 * Cursor that moves its RectTransform to a given position and shrinks while touched: Awake stores
 * the starting local scale, and SetState sets the scale to 70 percent of it when down, or back to
 * it when up.
 */
namespace LanroTra.UI.Stars.Cursors {
    using UnityEngine;
    using UnityEngine.UI;

    public class FingerCursor : BaseCursor {
        private RectTransform rectTransform;
        private Image image;

        private Vector3 defaultScale;

        private void Awake() {
            rectTransform = GetComponent<RectTransform>();
            defaultScale = rectTransform.localScale;
        }

        public override void Initialize() {
        }

        public override void DeInitialize() {
        }

        public override void SetPosition(Vector3 position) {
            rectTransform.position = position;
        }

        public override void SetState(bool isTouchDown) {
            rectTransform.localScale = isTouchDown ? defaultScale * 0.7f : defaultScale;
        }

        public override void SetActivation(bool activate) {
        }
    }
}
