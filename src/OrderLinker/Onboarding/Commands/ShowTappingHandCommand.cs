/*
 * Loads the tutorial hand prefab at the world origin and starts its clicking animation at a screen
 * position read once from the callback. Execute neither waits for the animation nor destroys the
 * hand.
 */
using System;
using Cysharp.Threading.Tasks;
using LanroTra.UI.Onboarding;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class ShowTappingHandCommand : Base.IOnboardingCommand
    {
        private Func<Vector2> _screenPositionCallback;
        private bool _invertX;

        public async UniTask Execute()
        {
            var handInstance = await AddressablesManager.LoadFromAddress<GameObject>("Prefabs/Onboarding/TutorialHand", Vector3.zero);
            var view = handInstance.GetComponentInChildren<TutorialHandView>();
            view.PlayClicking(_screenPositionCallback());
        }
    }
}
