/*
 * Wraps a serialized scene path that can be read or set and used directly as a string; the
 * serialization callbacks are empty, so the path is stored unchanged.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.Scenes
{
    [Serializable]
    public class SceneReference : ISerializationCallbackReceiver
    {
        [SerializeField]
        private string scenePath;

        public string ScenePath
        {
            get => scenePath;
            set => scenePath = value;
        }
        
        public static implicit operator string(SceneReference sceneReference)
        {
            return sceneReference.ScenePath;
        }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
        }
    }
}
