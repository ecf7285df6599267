namespace LanroTra.UI.Stars.Cursors {
    using Lean.Touch;
    using UnityEngine;

    public class FingerCursorController : BaseCursorController {
        [SerializeField] private BaseCursor cursor;
        [SerializeField] private Vector2 size;

        private void Awake() {
            LeanTouch.OnFingerUpdate += _OnDrag;
            LeanTouch.OnFingerUp += _OnDrop;
        }

        private void _OnDrag(LeanFinger finger) => cursor.SetPosition(finger.ScreenPosition);

        private void _OnDrop(LeanFinger finger) => cursor.SetPosition(finger.ScreenPosition);

        private void Start() {
            Initialize();
        }

        public override void Initialize() {
            cursor.SetSize(size);

            LeanTouch.OnFingerDown += cursor.Press;
            LeanTouch.OnFingerUp += cursor.Release;
        }

        public override void DeInitialize() {
            LeanTouch.OnFingerDown -= cursor.Press;
            LeanTouch.OnFingerUp -= cursor.Release;
        }

        public override void SetActive(bool activate) {
            if (!cursor)
                return;


            cursor.gameObject.SetActive(activate);
        }

        private void Update() {
            Editor_OpenOrCloseFingerCursor();
        }

        private void Editor_OpenOrCloseFingerCursor() {
#if UNITY_EDITOR
            if (Input.GetKeyDown(KeyCode.F2)) {
                SetActive(!cursor.gameObject.activeInHierarchy);
            }
#endif
        }
    }
}
