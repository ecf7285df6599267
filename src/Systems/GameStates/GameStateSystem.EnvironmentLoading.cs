/*
 * Drives the boot sequence from logo to game. Start waits 1.5 seconds, broadcasts the logo
 * animation and addressables load events, waits a frame, then starts LoadEnvironment.
 * LoadEnvironment requests the game scene load, broadcasts the logo fade and asks for a window
 * state switch.
 */
using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Levels.LevelController;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Scenes;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    public partial class GameStateSystem : BaseSystem<GameStateSystem>
    {
        [Title("Scene Mapping")]
        [InfoBox(
            "The Target Scene will be loaded to regardless of the Configured Max Levels but the map will start from the beginning",
            InfoMessageType.Info)]
        [SerializeField]
        private SceneReference _GameScene;
        /// <summary>
        /// Holds the handle of the LoadEnvironment coroutine started in Start.
        /// </summary>
        private Coroutine coroutine;

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(1.5f);
            _EventSystem.EventParameterBroadcast(EventID.START_LOGO_ANIM);
            _EventSystem.EventParameterBroadcast(EventID.START_ADDRESSABLES_LOAD);
            yield return null;
            Debug.Log("Loading game environment");
            coroutine = StartCoroutine(LoadEnvironment());
        }

        IEnumerator LoadEnvironment()
        {
            yield return new WaitForEndOfFrame();
            // The game scene load only starts here, so the logo fade and window switch are sent
            // before it finishes.
            SceneSystem.Instance.LoadGameScene();
            _EventSystem.EventParameterBroadcast(EventID.START_LOGO_FADE);
            Debug.Log("Loading game environment completed");
            // The parameter is the class name string produced by nameof, so renaming WindowSystem
            // changes the value broadcast.
            _EventSystem.EventParameterBroadcast(EventID.SWITCHING_WINDOW_STATE, nameof(WindowSystem));
        }
    }
}
