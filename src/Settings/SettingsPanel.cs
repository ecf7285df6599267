using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
    public class SettingsPanel : MonoBehaviour
    {
        /// <summary>
        /// Opens the layout's SettingsPopUp through PopUpSystem.
        /// </summary>
        public void _OpenSettingsPopUp()
        {
            LanroTra.Systems.PopUp.PopUpSystem.Instance.Show<SettingsPopUp>();
        }
    }
}
