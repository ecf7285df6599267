using System;
using Cysharp.Threading.Tasks;
using LanroTra.Systems.ServiceLocation;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class ApplyActionCommand : Base.IOnboardingCommand
    {
        private Action _action;
        
        /// <summary>
        /// Waits until the loading view has been switched off before the action runs, so the action
        /// never fires behind the loading screen. If no loading view is registered, the action runs
        /// at once.
        /// </summary>
        public async UniTask Execute()
        {
            var loadingView = ServiceLocator.Instance.GetService<LoadingView>();
            if (loadingView != null)
            {
                await loadingView.ChangeState(false);
            }
            _action();
        }
    }
}
