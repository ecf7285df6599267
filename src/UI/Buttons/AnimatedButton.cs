/*
 * Event-trigger component that stores its starting local scale at Awake, together with a pressed
 * scale equal to that scale times onPressScaleMultiplier.
 */
namespace LanroTra.UI.Buttons {
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class AnimatedButton : EventTrigger {
        private float onPressScaleMultiplier;

        private Vector3 initScale;

        private Vector3 pressedScale;
        private float scaleAnimTime = 0.1f;

        private void Awake() {
            initScale = transform.localScale;
            // Computed once from the scale at Awake, so later changes to localScale do not update
            // it.
            pressedScale = initScale * onPressScaleMultiplier;
        }

        private void OnDestroy() {}

        private void OnFingerDown() {}

        private void OnFingerUp() {}

        public override void OnPointerDown(PointerEventData data) {}

        public override void OnPointerUp(PointerEventData data) {}
    }
}
