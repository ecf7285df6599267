using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using Lofelt.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.LevelUp
{
    /// <summary>
    /// Level-up window built on BaseWindow; its behaviour is inherited from that base window class.
    /// </summary>
    public partial class LevelUpWindow : BaseWindow
    {
    }
}
