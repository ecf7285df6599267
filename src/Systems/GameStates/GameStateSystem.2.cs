using System.Collections;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Event_IDs;
using LanroTra.Systems.Game;
using LanroTra.Systems.Helpers;
using LanroTra.Systems.Levels.LevelController;
using LanroTra.Systems.Player;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.WindowController;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Runs early, just after systems with a lower execution order, so scene boot starts before
    /// ordinary scripts.
    /// </summary>
    [DefaultExecutionOrder(-997)]
    [DisallowMultipleComponent]
    public class GameStateSystem : BaseSystem<GameStateSystem>
    {
        [Title("Scene Mapping")]
        [InfoBox(
            "The Target Scene will be loaded to regardless of the Configured Max Levels but the map will start from the beginning",
            InfoMessageType.Info)]
        [SerializeField]
        private SceneField _GameScene;

        private IEnumerator Start()
        {
            // The logo and the addressables load start after a delay of 1.5 seconds.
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
            // The game scene is loaded synchronously, so the logo fade and window switch are only
            // sent after it finishes.
            SceneLoaderSystem.Instance.LoadLevelSync(SceneLoaderSystem.Scene.GameScene);
            _EventSystem.EventParameterBroadcast(EventID.START_LOGO_FADE);
            Debug.Log("Loading game environment completed");
            _EventSystem.EventParameterBroadcast(EventID.SWITCHING_WINDOW_STATE, WindowController.GetDebugName());
        }
    }
}
