/*
 * Onboarding step that removes the tutorial dialog box through the shared ViewUtils instance and
 * completes at once.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class HideDialogBoxCommand : Base.IOnboardingCommand
    {
        public async UniTask Execute()
        {
            ViewUtils.Instance.CleanupDialogBox();
        }
    }
}
