using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems;
using LanroTra.Systems.Cameras;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input;
using LanroTra.Systems.Input.Events;
using TMPro;
using UnityEngine;

namespace LanroTra.OrderLinker.Inputs
{
    /// <summary>
    /// Registration follows the component's enabled state, so disabled handlers receive no pointer
    /// or pan events.
    /// </summary>
    public class InputHandler : BaseSystem<InputHandler>
    {
        private Camera _camera;
        private bool isInputStopped;
        private bool isScriptedLinkStarted;
        /// <summary>
        /// Read through the camera system on each access, so it tracks whatever camera is assigned
        /// there.
        /// </summary>
        private Camera mainCamera => CameraSystem.Instance.MainCamera;

        private void OnEnable()
        {
            RegisterEvents();
        }
        /// <summary>
        /// Unregisters the same handler instances added in OnEnable, so re-enabling does not stack
        /// duplicate callbacks.
        /// </summary>
        private void OnDisable()
        {
            UnregisterEvents();
        }

        private void RegisterEvents()
        {
            EventManager.RegisterHandler<PointerUpEvent>(OnPointerUpEvent);
            EventManager.RegisterHandler<PointerDownEvent>(OnPointerDownEvent);
            EventManager.RegisterHandler<PanExecutingEvent>(OnPanExecutingEvent);
        }

        private void UnregisterEvents()
        {
            EventManager.UnregisterHandler<PointerUpEvent>(OnPointerUpEvent);
            EventManager.UnregisterHandler<PointerDownEvent>(OnPointerDownEvent);
            EventManager.UnregisterHandler<PanExecutingEvent>(OnPanExecutingEvent);
        }
        
        private void OnPointerUpEvent(PointerUpEvent e)
        {
            if (isInputStopped)
                return;

            TryGetGridObject(e.leanFinger.ScreenPosition, out GridObject gridObject, out Vector3 hitPoint);
            GridInputEvent.Create(gridObject, InputType.Up, hitPoint);
        }
        
        private void OnPointerDownEvent(PointerDownEvent e)
        {
            if (isInputStopped)
                return;

            if (TryGetGridObject(e.leanFinger.ScreenPosition, out GridObject gridObject, out Vector3 hitPoint))
                GridInputEvent.Create(gridObject, InputType.Down, hitPoint);
        }

        private void OnPanExecutingEvent(PanExecutingEvent e)
        {
            if (isInputStopped)
                return;

            if (TryGetGridObject(e.leanFinger.ScreenPosition, out GridObject gridObject, out Vector3 hitPoint))
                GridInputEvent.Create(gridObject, InputType.Executing, hitPoint);
        }

        /// <summary>
        /// Casts a ray from the main camera through the screen point; a miss gives a null piece and
        /// a zero hit point.
        /// </summary>
        private bool TryGetGridObject(Vector2 screenPosition, out GridObject gridObject, out Vector3 hitPoint)
        {
            gridObject = null;
            hitPoint = Vector3.zero;

            Ray ray = mainCamera.ScreenPointToRay(screenPosition);
            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                gridObject = hit.collider.GetComponentInParent<GridObject>();
                hitPoint = hit.point;
            }

            return gridObject != null;
        }

        /// <summary>
        /// Player touches are ignored until AllowInput; scripted clicks go through Clicked.
        /// </summary>
        public void StopInput()
        {
            isInputStopped = true;
            isScriptedLinkStarted = false;
        }

        /// <summary>
        /// Ends a scripted chain with Up, so it is collected as a touch chain is.
        /// </summary>
        public void AllowInput()
        {
            if (isScriptedLinkStarted)
                GridInputEvent.Create(null, InputType.Up, Vector3.zero);

            isScriptedLinkStarted = false;
            isInputStopped = false;
        }

        /// <summary>
        /// The first click after StopInput starts a chain; the next ones extend it.
        /// </summary>
        public void Clicked(GridObject gridObject)
        {
            GridInputEvent.Create(gridObject, isScriptedLinkStarted ? InputType.Executing : InputType.Down,
                gridObject.transform.position);
            isScriptedLinkStarted = true;
        }
    }
}
