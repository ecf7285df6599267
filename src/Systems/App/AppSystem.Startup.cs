/*
 * Runs the app's startup sequence as a coroutine. It waits until the save system is initialized,
 * calls Init, lets one frame pass, then opens the main menu window.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Save;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using MoreMountains.NiceVibrations;
using UnityEngine;

namespace LanroTra.Systems.App
{
    public partial class AppSystem : BaseSystem<AppSystem>
    {
        protected override void Start()
        {
            StartCoroutine(Execution());
        }

        IEnumerator Execution()
        {
            // The rest of startup waits for SaveSystem here, so Init and the main menu never run
            // before it is ready.
            yield return LoadEssentials();
            Init();
            yield return null;
            yield return MainMenuStart();
        }

        private IEnumerator LoadEssentials()
        {
            yield return Galnono.WaitForInitialize<SaveSystem>();
        }

        private IEnumerator MainMenuStart()
        {
            WindowSystem.Instance.Show<MainMenuWindow>();
            yield break;
        }
    }
}
