using DG.Tweening;
using LanroTra.Systems.AudioSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.CustomEvents.UI.Upgrade;
using LanroTra.Systems.LevelLoader;
using LanroTra.Systems.Repositories;
using LanroTra.Systems.TransitionSystem.Types;
using LanroTra.Systems.Upgrade;
using LanroTra.Systems.Upgrade.Types;
using LanroTra.Systems.Upgrade.Types.Strategy.StrategyTypes;
using LanroTra.Systems.Windows;
using LanroTra.UI.PageNavigator;
using LanroTra.UI.Pages.Experience;
using LanroTra.UI.Pages.Upgrade.Dynamic;
using LanroTra.UI.Windows.Victory;
using Lofelt.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.LevelUp
{
    /// <summary>
    /// Level-up window built on BaseWindow; its behaviour is inherited from that base window class.
    /// </summary>
    public class LevelUpWindow : BaseWindow
    {
    }
}
