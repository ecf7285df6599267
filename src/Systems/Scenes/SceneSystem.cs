/*
 * Loads Unity scenes additively behind a loading window and turns SceneManager load and unload
 * callbacks into events. Initialize subscribes to those callbacks and requests the permanent
 * scenes. Start requests the initial scene if the scene, save and loading systems all exist. Each
 * load shows the window and reports progress 0.5 and then 1. It loads the scene, reorders its
 * first root object without DontDestroyOnLoad, and can make the scene active. It then hides the
 * window and runs the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using LanroTra.Systems.Scenes.Events;
using LanroTra.Systems.Scenes.Helpers;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using LanroTra.Systems.Windows.Loading.Subjects;
using Lean.Pool;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LanroTra.Systems.Scenes
{
    /// <summary>
    /// Runs late (order 999) so the other systems exist before Start checks them through
    /// Galnono.
    /// </summary>
    [DefaultExecutionOrder(999)]
    [DisallowMultipleComponent]
    public partial class SceneSystem : BaseSystem<SceneSystem>, ISceneSystem, ILoadingApperable
    {
        #region Private Inspector Fields

        [Tooltip("Should be game object in first scene be active?")] [ShowInInspector]
        private bool MAKE_LAST_ADDITIVE_SCENE_ACTIVE;

        /// <summary>
        /// Loaded during Initialize, one coroutine per entry, with LoadingType.None, so the window
        /// is shown and hidden without animation.
        /// </summary>
        [TabGroup("t", "Scene Reference")] [ShowInInspector] [SerializeField]
        private List<SceneReference> permanentScenes = new();

        [TabGroup("t", "Scene Reference")] [ShowInInspector] [SerializeField]
        private SceneReference mainScene;

        /// <summary>
        /// Loaded from Start with no animation, and by LoadGameScene with the Lucky style.
        /// </summary>
        [TabGroup("t", "Scene Reference")] [ShowInInspector] [SerializeField]
        private SceneReference initialScene;

        [TabGroup("t", "Scene Reference")] [ShowInInspector] [SerializeField]
        private SceneReference gameArtScene;

        /// <summary>
        /// Each loaded or unloaded scene's path is compared with these paths to decide whether
        /// game-scene events are also sent.
        /// </summary>
        [TabGroup("t", "Scene Reference")] [ShowInInspector] [SerializeField]
        private List<SceneReference> gameScenes = new();

        #endregion


        #region Private Fields

        private List<AsyncOperation> loadingOperations = new();
        /// <summary>
        /// Paths of loaded scenes. Every sceneLoaded callback adds a path and every sceneUnloaded
        /// callback removes one. Remove deletes only the first match, so a path loaded twice is
        /// still listed once after one unload.
        /// </summary>
        private List<string> activeScenes = new();

        #endregion

        #region Public Properties

        public List<SceneReference> GameScenes => gameScenes;

        public bool CanSceneDraw { get; set; }

        #endregion

        #region Methods

        public override void Initialize()
        {
            // Subscribed before the permanent scenes are requested, so their loads also raise
            // events and enter activeScenes.
            SceneManager.sceneLoaded += OnAnySceneLoaded;
            SceneManager.sceneUnloaded += OnAnySceneUnLoaded;

            LoadPermanentScenes();

            StartCoroutine(LateInitialize());
        }

        protected override void Start()
        {
            // Sistem kapandıysa loading de kapansın
            if (SceneSystem.Instance == null || SaveSystem.Instance == null || LoadingSystem.Instance == null)
            {
                // If any one of the three related systems is closed, no initial scene is loaded.
                return;
            }

            LoadInitialScene();
        }

        private IEnumerator LateInitialize()
        {
            yield return null;
        }

        public override void DeInitialize()
        {
            SceneManager.sceneLoaded -= OnAnySceneLoaded;
            SceneManager.sceneUnloaded -= OnAnySceneUnLoaded;
        }

        /// <summary>
        /// Starts the load coroutine and returns at once. OnSceneLoaded runs only after the scene
        /// has loaded and the window is hidden. A sceneOrderIndex of 0 moves the scene's chosen
        /// root object first among root objects, and -1 leaves it where it is.
        /// </summary>
        public void LoadScene(string sceneName, int sceneOrderIndex = 0, LoadingType loadingType = LoadingType.None, Action OnSceneLoaded = null)
        {
            StartCoroutine(LoadAdditiveSceneAsyncWithLoading(sceneName, sceneOrderIndex, loadingType, OnSceneLoaded));
        }

        public void LoadGameScene()
        {
            LoadScene(initialScene.ScenePath, loadingType: LoadingType.Lucky);
        }

        /// <summary>
        /// Treats the argument first as a scene name, then as a path; either lookup finding a
        /// loaded scene gives true.
        /// </summary>
        public bool IsSceneOpen(string sceneNameOrPath)
        {
            return SceneManager.GetSceneByName(sceneNameOrPath).isLoaded || SceneManager.GetSceneByPath(sceneNameOrPath).isLoaded;
        }

        public bool IsSceneValid(string sceneNameOrPath)
        {
            return SceneManager.GetSceneByName(sceneNameOrPath).IsValid() || SceneManager.GetSceneByPath(sceneNameOrPath).IsValid();
        }

        /// <summary>
        /// Loads the scene additively and polls the async operation each frame until it is done.
        /// Then it picks the first root object without DontDestroyOnLoad and places it at
        /// sceneOrderIndex.
        /// </summary>
        private IEnumerator LoadAdditiveSceneAsync(string sceneName, int sceneOrderIndex, Action OnSceneLoaded = null)
        {
            LoadSceneParameters parameters = new LoadSceneParameters
            {
                loadSceneMode = LoadSceneMode.Additive,
            };

            var loadingOperation = SceneManager.LoadSceneAsync(sceneName, parameters);

            while (loadingOperation.isDone == false) yield return null;

            // Root objects are captured once after loading, so the wait below checks this fixed
            // array.
            var sceneRootObjects = SceneManager.GetSceneByName(sceneName).GetRootGameObjects();

            GameObject sceneRootObject = null;

            // Ends once some root object lacks DontDestroyOnLoad, or at once when the scene has no
            // root objects, leaving sceneRootObject null.
            yield return new WaitUntil((() =>
            {
                for (int i = 0; i < sceneRootObjects.Length; i++)
                {
                    if (sceneRootObjects[i].HasComponent<DontDestroyOnLoad>()) continue;

                    sceneRootObject = sceneRootObjects[i];
                    return true;
                }

                return sceneRootObjects.Length == 0;
            }));


            // The loop above has already ensured this, so the index is applied once the wait ends
            // unless the scene has no root object.
            if (sceneRootObject != null && sceneRootObject.HasComponent<DontDestroyOnLoad>() == false)
            {
                // -1 writes back the object's own index, so order is unchanged. For roots [A, B,
                // C] with C chosen, -1 gives 2 and C stays last.
                if (sceneOrderIndex == -1)
                {
                    sceneOrderIndex = sceneRootObject.transform.GetSiblingIndex();
                }

                // Any other value goes to SetSiblingIndex as is; 0 moves the object to the front
                // of the scene's roots.
                sceneRootObject.transform.SetSiblingIndex(sceneOrderIndex);
            }

            // Only switches the active scene once the chosen root object, if any, is active in the
            // hierarchy.
            if (MAKE_LAST_ADDITIVE_SCENE_ACTIVE)
            {
                yield return new WaitUntil((() => sceneRootObject == null || sceneRootObject.activeInHierarchy));
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
            }

            // The loading wrapper passes no callback here and invokes its own after hiding the
            // window.
            OnSceneLoaded?.Invoke();
        }

        private IEnumerator LoadAdditiveSceneAsyncWithLoading(string sceneName, int sceneOrderIndex, LoadingType loadingType, Action OnSceneLoaded = null)
        {
            LoadingSystem loadingSystem = Galnono.GetSystem<LoadingSystem>();
            Debug.Assert(loadingSystem != null);

            // Started rather than yielded, so progress can be registered and set to 0.5 while the
            // window is still appearing.
            Coroutine appearing = StartCoroutine(AppearLoadingWindow(loadingSystem.LoadingWindow, loadingType));
            var loadingProgress = new LoadingProgressSubject();
            loadingSystem.AddEventData(loadingProgress);
            loadingProgress.Execute(0.5f);

            yield return appearing;

            yield return LoadAdditiveSceneAsync(sceneName, sceneOrderIndex);
            loadingProgress.Execute(1f);

            yield return null;

            yield return DisappearLoadingWindow(loadingSystem.LoadingWindow, loadingType);

            OnSceneLoaded?.Invoke();
        }

        /// <summary>
        /// Activates the window for every type. None and other unlisted types add no animation and
        /// finish at once.
        /// </summary>
        public IEnumerator AppearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            loadingWindow.gameObject.SetActive(true);

            switch (loadingType)
            {
                case LoadingType.Classic:
                {
                    loadingWindow.StopAllGamesForReels();
                    // Classic puts the frame 1366 units up and slides it to y 0 over 0.3 seconds.
                    // It waits for the tween, then for the end of the frame.
                    loadingWindow.Parts.Frame.anchoredPosition = new Vector2(0, 1366);
                    loadingWindow.Parts.Frame.GetComponent<Image>().enabled = true;

                    yield return loadingWindow.Parts.Frame.DOAnchorPosY(0, 0.30f).WaitForCompletion();

                    yield return new WaitForEndOfFrame();

                    break;
                }
                case LoadingType.Lucky:
                {
                    loadingWindow.Parts.Frame.GetComponent<Image>().enabled = false;
                    loadingWindow.PlayGamesForReels();

                    yield return new WaitForEndOfFrame();
                    break;
                }
                default: break;
            }
        }

        /// <summary>
        /// Classic slides the frame on down to y -1366, and the next Classic appearance resets it
        /// to 1366. Lucky stops the reels. Every type then deactivates the window and hides the
        /// waiting circle.
        /// </summary>
        public IEnumerator DisappearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            switch (loadingType)
            {
                case LoadingType.Classic:
                {
                    yield return loadingWindow.Parts.Frame.DOAnchorPosY(-1366, 0.30f).WaitForCompletion();
                    break;
                }
                case LoadingType.Lucky:
                {
                    loadingWindow.StopAllGamesForReels();
                    break;
                }
                default: break;
            }

            loadingWindow.gameObject.SetActive(false);
            loadingWindow.HideWaitingCircle();
        }

        private void LoadInitialScene()
        {
            LoadScene(initialScene.ScenePath);
        }


        /// <summary>
        /// Starts one coroutine per entry without waiting between them.
        /// </summary>
        private void LoadPermanentScenes()
        {
            foreach (var permanentScene in permanentScenes) LoadScene(permanentScene.ScenePath);
        }

        /// <summary>
        /// Runs for every scene SceneManager loads, not only those loaded here. A configured game
        /// scene first gets GameSceneLoadedEvent, then every scene gets SceneLoadedEvent, and the
        /// path is recorded last.
        /// </summary>
        private void OnAnySceneLoaded(Scene scene, LoadSceneMode mode)
        {
            bool isGameScene = gameScenes.Any(x => x.ScenePath == scene.path);

            if (isGameScene)
            {
                var gameSceneLoadedEvent = GameSceneLoadedEvent.Create(scene);

                EventManager.Send(gameSceneLoadedEvent);
            }

            var sceneLoadedEvent = SceneLoadedEvent.Create(scene);

            EventManager.Send(sceneLoadedEvent);

            activeScenes.Add(scene.path);
        }

        /// <summary>
        /// Mirrors OnAnySceneLoaded: the game-scene event precedes the general one, then the path
        /// is removed.
        /// </summary>
        private void OnAnySceneUnLoaded(Scene scene)
        {
            bool isGameScene = gameScenes.Any(x => x.ScenePath == scene.path);

            if (isGameScene)
            {
                var gameSceneUnloadedEvent = GameSceneUnloadedEvent.Create(scene);

                EventManager.Send(gameSceneUnloadedEvent);
            }

            var sceneUnloadedEvent = SceneUnloadedEvent.Create(scene);

            EventManager.Send(sceneUnloadedEvent);

            activeScenes.Remove(scene.path);
        }

        #endregion
    }
}
