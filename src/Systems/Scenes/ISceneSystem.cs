/*
 * A scene loading service. The static Instance returns SceneSystem.Instance, so callers reach the
 * one shared system through this interface. LoadScene takes a scene name plus an optional order
 * index, a loading transition and a completion callback.
 */
using System;
using System.Collections.Generic;
using LanroTra.Systems.Windows.Loading;

namespace LanroTra.Systems.Scenes
{
    public interface ISceneSystem
    {
        public static ISceneSystem Instance => SceneSystem.Instance;
        public bool CanSceneDraw { get; set; }
        public List<SceneReference> GameScenes { get; }
        public void LoadScene(string sceneName, int sceneOrderIndex = 0, LoadingType loadingType = LoadingType.None, Action OnSceneLoaded = null);
        public bool IsSceneOpen(string sceneNameOrPath);
        public bool IsSceneValid(string sceneNameOrPath);
    }
}
