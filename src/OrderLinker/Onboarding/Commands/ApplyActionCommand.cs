/*
 * Runs a stored delegate as one onboarding step, but first looks up the loading window from the
 * window system and, if one exists, waits until it is no longer visible, so the action never runs
 * behind a loading screen.
 */
using System;
using Cysharp.Threading.Tasks;
using LanroTra.Systems;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class ApplyActionCommand : Base.IOnboardingCommand
    {
        private Action _action;

        public ApplyActionCommand(Action action)
        {
            _action = action;
        }
        
        public async UniTask Execute()
        {
            var loadingView = Galnono.GetSystem<WindowSystem>().Get<LoadingWindow>();
            if (loadingView != null)
            {
                await UniTask.WaitUntil(() => !loadingView.IsVisible);
            }
            _action();
        }
    }
}
