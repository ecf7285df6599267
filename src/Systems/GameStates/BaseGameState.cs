/*
 * Base for game states kept as ScriptableObject assets: StartState and StopState are the public
 * entry points, each forwarding to a virtual hook that subclasses extend, calling base first so
 * IsStateActive is set before their own work.
 */
using UnityEngine;
using MEC;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.GameStates
{
    public abstract class BaseGameState : ScriptableObject
    {
        [SerializeField] protected float delayForNextState;
        /// <summary>
        /// Not serialized, so the active flag is never written into the asset.
        /// </summary>
        [System.NonSerialized] protected bool isStateActive;
        protected CustomEvent stateStartEvent, stateStopEvent;

        public float DelayForNextState => delayForNextState;
        public bool IsStateActive => isStateActive;

        protected abstract void InvokeStateStartEvent();

        public void StartState()
        {
            OnStateStart();
        }

        public void StopState()
        {
            OnStateStop();
        }

        protected virtual void OnStateStart()
        {
            isStateActive = true;
        }

        protected virtual void OnStateStop()
        {
            isStateActive = false;
        }
    }
}
