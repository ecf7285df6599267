/*
 * Event carrying a scene that SceneSystem matched by path to one of its configured game scenes
 * when it loaded. Create sets Scene, whose setter is private, so it stays fixed afterwards.
 */
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class GameSceneLoadedEvent : CustomEvent
    {
        #region Public Properties

        [ShowInInspector]
        public Scene Scene { get; private set; }

        #endregion

        #region Methods

        public static GameSceneLoadedEvent Create(Scene scene)
        {
            return new GameSceneLoadedEvent
            {
                Scene = scene
            };
        }

        #endregion
    }
}
