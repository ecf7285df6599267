/*
 * Writes the current level number into a text label each time a level-loaded event arrives while
 * the panel is enabled.
 */
using UnityEngine;
using TMPro;
using LanroTra.Systems.UI;
using System;
using Sirenix.OdinInspector;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.Level
{
    public class LevelPanel : MonoBehaviour
    {
        #region Inspector Serialized
        [SerializeField]
        private TextMeshProUGUI levelText = default;
        #endregion

        #region Lazy Fields
        private LevelSystem _levelSystem;
        /// <summary>
        /// Resolved on first use rather than in Awake, so the level system only has to exist by the
        /// time this is read.
        /// </summary>
        private LevelSystem levelSystem
        {
            get
            {
                if (_levelSystem == null) _levelSystem = LevelSystem.Instance;
                return _levelSystem;
            }
        }
        #endregion

        #region Unity Events
        private void OnEnable()
        {
            // Registered only while enabled, so a level that loads while the panel is disabled
            // leaves the label showing the older number.
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }
        #endregion

        #region Event Listeners
        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            // Shows e.g. "TEST LEVEL 3" for level 3.
            levelText.text = $"TEST LEVEL {levelSystem.CurrentLevelNumber}";
        }
        #endregion

    }
}
