/*
 * Sends one StartEvent carrying "Hello" when the component starts; only handlers registered by
 * then receive it.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.EventSystem.Example
{
    public class EventTestInvoker : MonoBehaviour
    {
        private void Start()
        {
            EventManager.Send(StartEvent.Create("Hello"));
        }
    }
}
