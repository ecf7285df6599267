using System;
using Cysharp.Threading.Tasks;
using LanroTra.UI.Onboarding;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    /// <summary>
    /// Dims the screen around a target rect. Only the Order visibility type does anything;
    /// Fullscreen and Grid return without showing or hiding.
    /// </summary>
    public class OverlayVisibilityCommand : Base.IOnboardingCommand
    {
        /// <summary>
        /// Static so one overlay instance is shared by every command of this type and reused across
        /// steps.
        /// </summary>
        private static GameObject _overlayInstance;
        private bool _activate;
        private float _backgroundAlpha;
        private OverlayVisibilityType _visibilityType;  
        private RectTransform _targetUIRect;
        
        public async UniTask Execute()
        {
            switch (_visibilityType)
            {
                case OverlayVisibilityType.Fullscreen:
                    break;
                case OverlayVisibilityType.Grid:
                    break;
                case OverlayVisibilityType.Order:
                    var dialogueCanvas = GameObject.FindGameObjectWithTag("DialogCanvas");
                    if(!dialogueCanvas)
                        throw new Exception("Cannot find canvas for dialogues.");
                    
                    // Loaded once under the dialogue canvas and left inactive; later steps reuse
                    // the cached instance and only retarget it, until it is destroyed.
                    if (!_overlayInstance)
                        _overlayInstance = await AddressablesManager.LoadFromAddress<GameObject>("Prefabs/Onboarding/Overlay",
                        parentTransform:dialogueCanvas.transform, activateOnLoad:false);
                    var view = _overlayInstance.GetComponentInChildren<OverlayView>();
                    view.SetTargetUIRect(_targetUIRect);
                    if (_activate)
                        await view.Show(_backgroundAlpha);
                    else
                        await view.Hide();
                    break;
            }
        }
    }
}
