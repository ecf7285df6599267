/*
 * Base class for a cursor with a normal sprite and a click sprite. Press and Release take a Lean
 * Touch finger and pass true or false to SetState.
 */
using Lean.Touch;
using UnityEngine;

namespace LanroTra.UI.Stars.Cursors
{
    public abstract class BaseCursor : MonoBehaviour
    {
        [SerializeField] protected Sprite normalState;
        [SerializeField] protected Sprite clickState;

        public abstract void Initialize();

        public abstract void DeInitialize();

        public abstract void SetPosition(Vector3 position);

        public abstract void SetState(bool isTouchDown);

        public abstract void SetActivation(bool activate);

        /// <summary>
        /// GetComponent looks on the same GameObject, so that object needs a RectTransform.
        /// </summary>
        public void SetSize(Vector2 size) => GetComponent<RectTransform>().sizeDelta = size;

        public void Press(LeanFinger f) => SetState(true);

        public void Release(LeanFinger f) => SetState(false);
    }
}
