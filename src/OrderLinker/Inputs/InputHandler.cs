using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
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
    public class InputHandler : MonoBehaviour
    {
        private Camera _camera;
        /// <summary>
        /// Read through the game manager on each access, so it tracks whatever camera is assigned
        /// there.
        /// </summary>
        private Camera mainCamera => GameManager.Instance.mainCamera;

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
            EventSystem.Instance.RegisterEvent<PointerUpEvent>(OnPointerUpEvent);
            EventSystem.Instance.RegisterEvent<PointerDownEvent>(OnPointerDownEvent);
            EventSystem.Instance.RegisterEvent<PanExecutingEvent>(OnPanExecutingEvent);
        }

        private void UnregisterEvents()
        {
            EventSystem.Instance.UnregisterEvent<PointerUpEvent>(OnPointerUpEvent);
            EventSystem.Instance.UnregisterEvent<PointerDownEvent>(OnPointerDownEvent);
            EventSystem.Instance.UnregisterEvent<PanExecutingEvent>(OnPanExecutingEvent);
        }
        
        private void OnPointerUpEvent(PointerUpEvent e)
        {
            
        }
        
        private void OnPointerDownEvent(PointerDownEvent e)
        {
           
        }

        private void OnPanExecutingEvent(PanExecutingEvent e)
        {
           
        }
    }
}
