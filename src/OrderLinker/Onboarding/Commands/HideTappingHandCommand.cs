/*
 * Onboarding step that removes the tapping-hand pointer through ViewUtils and completes right
 * away.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class HideTappingHandCommand : Base.IOnboardingCommand
    {
        public async UniTask Execute()
        {
            ViewUtils.Instance.CleanupTappingHand();
        }
    }
}
