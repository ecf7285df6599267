using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using LanroTra.Systems.AnalyticsManager;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Helpers;
using LanroTra.Systems.LevelSystem;
using LanroTra.Systems.Player;
using LanroTra.Systems.Windows.WindowController;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace LanroTra.Systems.App
{
    [DefaultExecutionOrder(-999)]
    [DisallowMultipleComponent]
    public class AppSystem : BaseSystem<AppSystem>
    {
        /// <summary>
        /// Startup runs in a fixed order, and each stage finishes before the next one begins.
        /// </summary>
        IEnumerator Execution()
        {
            yield return LoadEssentials();
            yield return Initialize();
            yield return MainMenuStart();
        }
    }
}
