using LanroTra.Systems.CollectableSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.CustomEvents.UI;
using LanroTra.Systems.EventSystem.CustomEvents.UI.Upgrade;
using LanroTra.Systems.Upgrade;
using LanroTra.Systems.Upgrade.Types;
using LanroTra.Systems.Upgrade.Types.Strategy;
using LanroTra.Systems.Upgrade.Types.Strategy.StrategyTypes;
using LanroTra.Systems.Windows;
using LanroTra.UI.Pages.Upgrade.Dynamic;
using ModMerge.Extensions;
using UnityEngine;

namespace LanroTra.UI.Windows.Upgrade
{
    /// <summary>
    /// Upgrade window shown through the window system; all behaviour comes from BaseWindow.
    /// </summary>
    public class UpgradeWindow : BaseWindow
    {
    }
}
