using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Upgrade
{
    /// <summary>
    /// An effect an object upgrade applies; it is announced on the bus when the upgrade is bought.
    /// </summary>
    [Serializable]
    public abstract class ObjectEffect : CustomEvent
    {
        public void SendEvent() => EventManager.Send(this);
    }

    [Serializable]
    public class ObjectMovingSpeedEffect : ObjectEffect
    {
        public float MovingSpeed;
    }

    [Serializable]
    public class ObjectDelayEffect : ObjectEffect
    {
        public float Delay;
    }

    [Serializable]
    public class ObjectCapacityEffect : ObjectEffect
    {
        public int Capacity;
    }
}
