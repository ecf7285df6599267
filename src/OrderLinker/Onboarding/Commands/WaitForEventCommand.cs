/*
 * Onboarding step that finishes once an event of type T is raised: Execute registers a handler,
 * waits until that handler sets the flag, then unregisters it.
 */
using System;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.Systems.EventSystem;
namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class WaitForEventCommand<T> : IOnboardingCommand where T : CustomEvent
    {
        private bool _isEventTriggered = false;
        private Action _onCompleteCallback;

        public async UniTask Execute()
        {
            EventManager.RegisterHandler<T>(OnEventTriggered);
            // UniTask.WaitUntil polls the flag on player-loop updates; the handler itself only
            // sets it.
            await UniTask.WaitUntil(() => _isEventTriggered);
            EventManager.UnregisterHandler<T>(OnEventTriggered);
        }
        
        private void OnEventTriggered(T data)
        {
            _isEventTriggered = true;
        }
    }
}
