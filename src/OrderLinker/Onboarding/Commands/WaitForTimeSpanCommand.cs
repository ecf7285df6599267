/*
 * Onboarding step that only waits a fixed number of seconds given at construction.
 */
using System;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands.Base;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class WaitForTimeSpanCommand : IOnboardingCommand
    {
        private TimeSpan _timeSpan;

        public WaitForTimeSpanCommand(float seconds)
        {
            _timeSpan = TimeSpan.FromSeconds(seconds);
        }
        
        public async UniTask Execute()
        {
            // The stored TimeSpan is turned back into float seconds for UniTask.WaitForSeconds.
            await UniTask.WaitForSeconds((float)_timeSpan.TotalSeconds);
        }
    }
}
