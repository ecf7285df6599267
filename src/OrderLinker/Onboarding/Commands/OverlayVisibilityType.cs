/*
 * Enumerates overlay visibility modes for onboarding: Fullscreen, Grid, Order or UIButton, with
 * explicit values 0 through 3.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.Systems.AudioSystems;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public enum OverlayVisibilityType
    {
        Fullscreen = 0,
        Grid = 1,
        Order = 2,
        UIButton = 3,
    }  
}
