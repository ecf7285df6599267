namespace LanroTra.UI.Stars.Cursors {
    using Lean.Touch;
    using UnityEngine;

    public class FingerCursorController : BaseCursorController {
        private BaseCursor cursor;
        private Vector2 size;

        private void Awake() {
            UIManager.Event.OnDragEvent.Get(0).Register(_OnDrag);
            UIManager.Event.OnDropEvent.Get(0).Register(_OnDrop);
        }

        private void Start() {
            InitializeBase();
        }

        public override void Initialize() {
            cursor.SetSize(size);

            UIManager.InputPressManager.OnPressDownAction += cursor.Press;
            UIManager.InputPressManager.OnPressUpAction += cursor.Release;

            StartCoroutine(UIManager.ListenInputActionsEndOfFrame());
        }

        public override void DeInitialize() {
            UIManager.InputPressManager.OnPressDownAction -= cursor.Press;
            UIManager.InputPressManager.OnPressUpAction -= cursor.Release;
        }

        public override void SetActive(bool activate) {
            if (!UIManager)
                return;


            UIManager.gameObject.SetActive(activate);
        }

        private void Update() {
            Editor_OpenOrCloseFingerCursor();
        }

        private void Editor_OpenOrCloseFingerCursor() {
#if UNITY_EDITOR
            if (Input.GetKeyDown(KeyCode.F2)) {
                SetActive(!UIManager.gameObject.activeInHierarchy);
            }
#endif
        }
    }
}
