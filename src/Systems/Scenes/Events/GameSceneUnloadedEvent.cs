/*
 * Event carrying a scene that SceneSystem matched by path to one of its configured game scenes
 * when it unloaded. Create sets Scene, whose setter is private, so it stays fixed afterwards.
 */
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class GameSceneUnloadedEvent : CustomEvent
    {
        #region Public Properties

        [ShowInInspector]
        public Scene Scene { get; private set; }

        #endregion

        #region Methods

        public static GameSceneUnloadedEvent Create(Scene scene)
        {
            return new GameSceneUnloadedEvent
            {
                Scene = scene
            };
        }

        #endregion
    }
}
