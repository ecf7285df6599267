using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.UI.Windows.Upgrade
{
    /// <summary>
    /// Upgrade window shown through the window system; all behaviour comes from BaseWindow.
    /// </summary>
    public partial class UpgradeWindow : BaseWindow
    {
    }
}
