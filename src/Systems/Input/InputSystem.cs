/*
 * Turns LeanTouch finger callbacks into EventManager events for pointer down, up, tap and pan
 * updates. A single canGetInput flag gates them; it turns on at LevelLoadedEvent and off at
 * LevelUnloadedEvent, so no pointer events flow between levels. Initialize wires the callbacks and
 * level handlers, DeInitialize removes them, and dragActive links the drag methods to PointerUp.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using Lean.Touch;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Input.Events;

namespace LanroTra.Systems.Input
{
    [DisallowMultipleComponent]
    public class InputSystem : BaseSystem<InputSystem>
    {
        public bool IsEnabled => canGetInput;

        bool isFirstInputGiven;
        /// <summary>
        /// Starts false, so nothing is forwarded until the first LevelLoadedEvent.
        /// </summary>
        bool canGetInput;
        bool dragActive;

        public override void Initialize()
        {
            // Removing first keeps a repeated Initialize from subscribing each callback twice;
            // removing an absent delegate does nothing.
            LeanTouch.OnFingerDown -= PointerDown;
            LeanTouch.OnFingerUp -= PointerUp;
            LeanTouch.OnFingerTap -= PointerClick;
            LeanTouch.OnFingerUpdate -= DragExecuting;

            Debug.Log("Input Initialize.");

            LeanTouch.OnFingerDown += PointerDown;
            LeanTouch.OnFingerUp += PointerUp;
            LeanTouch.OnFingerTap += PointerClick;
            LeanTouch.OnFingerUpdate += DragExecuting;

            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
        }

        /// <summary>
        /// Empty override, so whatever the base Start does is skipped; setup is left to Initialize.
        /// </summary>
        protected override void Start()
        {
        }

        public override void DeInitialize()
        {
            Debug.Log("Input DeInitialize.");

            LeanTouch.OnFingerDown -= PointerDown;
            LeanTouch.OnFingerUp -= PointerUp;
            LeanTouch.OnFingerTap -= PointerClick;
            LeanTouch.OnFingerUpdate -= DragExecuting;

            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
        }

        public void PointerClick(LeanFinger leanFinger)
        {
            // Runs before the gate, so the first tap counts as first input even while canGetInput
            // is false.
            FirstInputCheck();

            if (!canGetInput)
            {
                return;
            }

            PointerTapEvent pointerClickEvent = PointerTapEvent.Create(leanFinger);
            EventManager.Send(pointerClickEvent);
        }

        public void PointerUp(LeanFinger leanFinger)
        {
            if (!canGetInput)
            {
                return;
            }

            // PointerUp does not clear dragActive; until DragEnd does, every release sends a
            // PanEndedEvent before its PointerUpEvent.
            if (dragActive)
            {
                PanEndedEvent panEndedEvent = PanEndedEvent.Create(leanFinger);
                EventManager.Send(panEndedEvent);
            }

            PointerUpEvent pointerUpEvent = PointerUpEvent.Create(leanFinger);
            EventManager.Send(pointerUpEvent);
        }

        public void PointerDown(LeanFinger leanFinger)
        {
            if (!canGetInput)
            {
                return;
            }

            PointerDownEvent pointerDownEvent = PointerDownEvent.Create(leanFinger);
            EventManager.Send(pointerDownEvent);
        }

        void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            canGetInput = true;
        }

        void OnLevelUnloaded(LevelUnloadedEvent levelUnloadedEvent)
        {
            canGetInput = false;
        }

        /// <summary>
        /// Only these methods set dragActive; of the drag methods only DragExecuting is subscribed
        /// in Initialize (to finger updates), so they must be called from elsewhere.
        /// </summary>
        public void DragStart(LeanFinger leanFinger)
        {
            if (!canGetInput)
            {
                return;
            }

            PanBeganEvent panBeganEvent = PanBeganEvent.Create(leanFinger);
            EventManager.Send(panBeganEvent);
            dragActive = true;
        }

        public void DragExecuting(LeanFinger leanFinger)
        {
            if (!canGetInput)
            {
                return;
            }

            // No dragActive check: this goes out on every finger update LeanTouch reports,
            // dragging or not.
            PanExecutingEvent panExecutingEvent = PanExecutingEvent.Create(leanFinger);
            EventManager.Send(panExecutingEvent);
        }

        public void DragEnd(LeanFinger leanFinger)
        {
            if (!canGetInput)
            {
                // When input turns off mid-drag this return leaves dragActive true, so after the
                // next LevelLoadedEvent the first release still sends PanEndedEvent.
                return;
            }

            PanEndedEvent panEndedEvent = PanEndedEvent.Create(leanFinger);
            EventManager.Send(panEndedEvent);

            // Clearing here is what stops PointerUp from sending its own PanEndedEvent.
            if (canGetInput && dragActive)
            {
                dragActive = false;
            }
        }

        void FirstInputCheck()
        {
            // isFirstInputGiven is never reset in this class, so the event goes out once per
            // InputSystem instance.
            if (!isFirstInputGiven)
            {
                FirstInputEvent anEvent = FirstInputEvent.Create();
                EventManager.Send(anEvent);
                isFirstInputGiven = true;
            }
        }
    }
}
