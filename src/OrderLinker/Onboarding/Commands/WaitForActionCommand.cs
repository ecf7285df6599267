/*
 * Waits until an external event fires. The register delegate receives a callback that sets a flag,
 * Execute checks that flag each frame, and then the same callback is passed to the unregister
 * delegate.
 */
using System;
using Cysharp.Threading.Tasks;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class WaitForActionCommand : Base.IOnboardingCommand
    {
        private bool _isCallbackTriggered;
        
        private readonly Action<Action> _registerAction;
        private readonly Action<Action> _unregisterAction;

        public async UniTask Execute()
        {
            if(_registerAction!=null)
                _registerAction(OnAwaitedCallbackTriggered);
            
            await UniTask.WaitUntil(() => _isCallbackTriggered);

            if (_unregisterAction != null)
                _unregisterAction(OnAwaitedCallbackTriggered);
        }

        private void OnAwaitedCallbackTriggered()
        {
            _isCallbackTriggered = true;
        }
    }
}
