/*
 * Restarts the level at most once per enable, first through the UI manager and then by having the
 * level system configure and load the level again.
 */
using UnityEngine;
using LanroTra.Systems.UI;
using LanroTra.Systems.Levels;

namespace LanroTra.UI.Level
{
    public class RestartButton : MonoBehaviour
    {
        #region Private Fields
        private LevelSystem _levelSystem;
        private bool canRestart;
        #endregion

        #region Lazy Fields
        /// <summary>
        /// Fetches the singleton whenever the cache is null and stores it for later reads.
        /// </summary>
        private LevelSystem LevelSystem { get => _levelSystem == null ? _levelSystem = LevelSystem.Instance : _levelSystem; }
        #endregion

        #region Unity Events
        private void OnEnable()
        {
            canRestart = true;
        }

        private void OnDisable()
        {
            // Dropping the cached system makes the next enable fetch it again.
            _levelSystem = default;
        }
        #endregion

        #region Event Listeners
        public void _RestartLevel()
        {
            // Repeat clicks are ignored until the next OnEnable sets the flag again.
            if (!canRestart) return;
            canRestart = false;

            FSM_UiManager.Instance.RestartLevel();
            LevelSystem.ConfigureAndLoadLevel();
        }
        #endregion
    }
}
