/*
 * Event sent by SceneSystem for every scene that loads, whether or not it is a game scene. Create
 * sets Scene through its private setter, fixing it once built.
 */
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class SceneLoadedEvent : CustomEvent
    {
        #region Public Properties

        [ShowInInspector]
        public Scene Scene { get; private set; }

        #endregion

        #region Methods

        public static SceneLoadedEvent Create(Scene scene)
        {
            return new SceneLoadedEvent
            {
                Scene = scene
            };
        }

        #endregion
    }
}
