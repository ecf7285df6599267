using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.OrderLinker.Onboarding.Modules.Base;
using LanroTra.OrderLinker.Orders;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding
{
    public static class CommandHelpers
    {
        /// <summary>
        /// Adds a step that plays the magnify effect on a random field of the order.
        /// </summary>
        public static void AnimateRandomOrderForTutorial(ClaimOrder order, BaseOnboardingModule module)
        {
            module._commands.Add(new ApplyActionCommand(
                () => ViewUtils.Instance.PlayMagnifyEffectForTarget(order.OrderUIList[Random.Range(0, order.OrderUIList.Count)].transform).Forget()
            ));
        }
    }
}
