/*
 * Event sent by SceneSystem for every scene that unloads, whether or not it is a game scene.
 * Create sets Scene through its private setter, fixing it once built.
 */
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class SceneUnloadedEvent : CustomEvent
    {
        #region Public Properties

        [ShowInInspector]
        public Scene Scene { get; private set; }

        #endregion

        #region Methods

        public static SceneUnloadedEvent Create(Scene scene)
        {
            return new SceneUnloadedEvent
            {
                Scene = scene
            };
        }

        #endregion
    }
}
