/*
 * Loads the onboarding dialogue box prefab and places it at one of two anchored heights, depending
 * on whether the order is done. It then passes the view the dialogue text and a normalized point
 * converted from _screenPoint.
 */
using Cysharp.Threading.Tasks;
using LanroTra.UI.Onboarding;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class ShowDialogBoxCommand : Base.IOnboardingCommand
    {
        private Vector2 _screenPoint;
        private string dialogue;
        private bool _orderDone;

        public async UniTask Execute()
        {
            var textPanelInstance= await AddressablesManager.LoadFromAddress<GameObject>(
                Constants.Addressables.Onboarding.DialogueBox);
            if(_orderDone)
                textPanelInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-635);
            else
                textPanelInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-275);

            var view = textPanelInstance.GetComponent<DialogueBoxView>();
            // The conversion writes through an out parameter, and that result, not _screenPoint
            // itself, goes to the view.
            ScreenUtility.WorldCoordsToNormalized(_screenPoint, out var normalizedPoint);
            
            view.UpdateView(dialogue, normalizedPoint);
        }
    }
}
