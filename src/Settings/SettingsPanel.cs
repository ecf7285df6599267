using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
    public class SettingsPanel : MonoBehaviour
    {
        /// <summary>
        /// Opens the pop-up by name, so renaming SettingsPopUp means changing this string too.
        /// </summary>
        public void _OpenSettingsPopUp()
        {
            {
                var __systemContainer = LanroTra.Core.Systems.Container.SystemsContainer.main;
                var __systemPopUpPresentation =
                    (LanroTra.Systems.PopUp.PopUpPresentationSystem)__systemContainer.GetSystem(typeof(LanroTra.Systems.PopUp.PopUpPresentationSystem));
                __systemPopUpPresentation.ShowPopUp("SettingsPopUp");
            }
        }
    }
}
