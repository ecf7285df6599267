/*
 * Drives the loading of one level inside its scene. LoadLevel stores the level and starts a
 * coroutine, which runs these steps in order: unload the previous controller's assets when both
 * share a scene, show the loading window, prime the level transition materials, and spawn this
 * level's assets through the overridable hooks. It then starts the scene load, sends the
 * level-loaded event and hides the window. For non-bonus levels, scene drawing is switched off
 * during the load and switched back on one frame after the scene callback. A static flag shared by
 * all controllers records whether a load has finished in this session, which decides the
 * first-time window style. The generation region holds pooled level-part state for subclasses.
 */
using LanroTra.Systems.Scenes;
using LanroTra.Systems.Windows.Loading;
using LanroTra.Systems.Levels.Data;
using LanroTra.OrderLinker.Grids;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanroTra.OrderLinker.LevelEnd;
using LanroTra.Systems.Levels.LevelGenerator;
using Lean.Pool;

namespace LanroTra.Systems.Levels.LevelController
{

    public partial class BaseLevelController<T> : MonoBehaviour, ILoadingApperable, ILevelController where T : ILevel
    {
        private const bool USE_FIRSTOPEN = true;
        /// <summary>
        /// Static, so it is shared by every controller type. It stays false until the first load
        /// coroutine finishes, and while it is false the loading window uses LoadingType.First.
        /// </summary>
        protected static bool sessionFirstOpen = false;
        /// <summary>
        /// Set by LoadLevel before the coroutine starts; subclasses read it when they spawn assets.
        /// </summary>
        protected T currentLevel;
        public SceneReference SceneReference => sceneReference;
        [SerializeField] protected SceneReference _sceneReference;

        protected ISceneSystem sceneSystem => _sceneSystem ??= ISceneSystem.Instance;

        private ISceneSystem _sceneSystem;
        private ILevelSystem _levelSystem;

        private ILevelSystem levelSystem => _levelSystem ??= ILevelSystem.Instance;
        

        /// <summary>
        /// Null in this base class; both subclasses shown return _sceneReference. The public
        /// SceneReference and the same-scene check read this value, so reading ScenePath needs an
        /// override.
        /// </summary>
        protected virtual SceneReference sceneReference => null;

        void Awake()
        {
            // Renames the GameObject to its runtime type, so the hierarchy shows e.g.
            // DefaultLevelController.
            gameObject.name = GetType().Name;
        }

        protected virtual void Initialize() { }

        #region Level Loads
        public void LoadLevel(ILevel level, ILevelController previousLevelController)
        {

            // Only logs; the load still proceeds with the null level.
            if (level == null) Debug.Log("newLevel is null");

      
            

            // The level must be a T, or the cast throws InvalidCastException.
            currentLevel = (T)level;

            // LoadLevel returns at once, and the remaining steps run over later frames on this
            // MonoBehaviour.
            StartCoroutine(LoadLevelCoroutine(LoadingType.OnlyDailyActivity, previousLevelController));

                   
        }

       



        IEnumerator LoadLevelCoroutine(LoadingType loadingType, ILevelController previousLevelController)
        {
            // When the previous controller uses the same scene, its assets are unloaded before
            // this level's are spawned. This includes the case where the previous controller is
            // this same controller reloading.
            if (previousLevelController != null &&
                previousLevelController.SceneReference.ScenePath == sceneReference.ScenePath)
                yield return previousLevelController.UnLoadLevelAssetsAndConfiguration();

            if (!SwitchSystem.Checking(1, 1f)
                || !sessionFirstOpen)
                yield return AppearLoadingWindow(LoadingWindow.Window, LoadingType.First);
            else
                yield return AppearLoadingWindow(LoadingWindow.Window, loadingType);

            // Each load primes every material under Resources Materials/LevelTransition with
            // progress 1 and the current LevelTransitionScreen.Direction, then adds it to the
            // screen's list. The direction is reset to Left only after that.
            var transitionMaterials = Resources.LoadAll<Material>("Materials/LevelTransition");

            for (int i = 0; i < transitionMaterials.Length; i++)
            {
                transitionMaterials[i].SetFloat("_Progress", 1);
                transitionMaterials[i].SetFloat("_Progress", 1);
                transitionMaterials[i].SetInt("_dir", (int)LevelTransitionScreen.Direction);
                LevelTransitionScreen.Materials.Add(transitionMaterials[i]);
            }
            LevelTransitionScreen.Direction = LevelTransitionDirection.Left;
            LevelTransitionScreen.Animate = false;

            // Runs for non-bonus levels only, meaning SpecificLevelSceneNumber is 0 or the level
            // number is not divisible by it (e.g. 7 with 5). Drawing then stays off until
            // OnSceneLoadedCoroutine turns it on.
            if (LevelSystem.Instance.AllLevels.
                SpecificLevelSceneNumber == 0 ||
                LevelSystem.Instance.CurrentLevelNumber % LevelSystem.Instance.AllLevels.SpecificLevelSceneNumber != 0)
            {
                DisableGridManagerDraw();

                ISceneSystem.Instance.CanSceneDraw = false;
            }


            yield return LoadLevelAssetsAndConfiguration();






            // This call is not yielded on; drawing comes back from the OnSceneLevelLoaded
            // callback.
            ISceneSystem.Instance.
                LoadScene(sceneReference, OnSceneLoaded: this.OnSceneLevelLoaded);


            // Every load sends the filled loaded event, after the level's assets have spawned.
            if (loadingType == LoadingType.OnlyDailyActivity)
                LevelSystem.Instance.
                    LevelLoaded(currentLevel);
            

            
            if (!SwitchSystem.Checking(1, 1f) || !sessionFirstOpen)
                yield return DisappearLoadingWindow(LoadingWindow.Window, LoadingType.First);

            else yield return DisappearLoadingWindow(LoadingWindow.Window, loadingType);

            // Set only after the window is hidden, so a load that stops part-way keeps the
            // first-time window style.
            sessionFirstOpen = true;
        }

        /// <summary>
        /// Hook for subclasses; the base version waits one frame. The coroutine yields on it, so
        /// the next step waits for it to finish.
        /// </summary>
        public virtual IEnumerator LoadLevelAssetsAndConfiguration() { yield return null; }


        public virtual IEnumerator UnLoadLevelAssetsAndConfiguration() { yield return null; }


        #endregion

        #region Events
        void OnSceneLevelLoaded()
        {
            StartCoroutine(OnSceneLoadedCoroutine());
        }

        /// <summary>
        /// Turns drawing back on one frame after the scene callback, undoing the switch-off made in
        /// LoadLevelCoroutine.
        /// </summary>
        IEnumerator OnSceneLoadedCoroutine()
        {
            //Wait 1 frame for suitable level controller situation...
            yield return null;

            ISceneSystem.Instance.CanSceneDraw= true;
            
            EnableGridManagerDraw();
        }
        #endregion

        /// <summary>
        /// No grid draw switch exists; the new board spawns after the disable call.
        /// </summary>
        protected void DisableGridManagerDraw() { }

        protected void EnableGridManagerDraw() { }

        #region Apperable

        /// <summary>
        /// Both window methods pass the work to SceneSystem.Instance and yield its result, so
        /// LoadLevelCoroutine can yield on them.
        /// </summary>
        public IEnumerator AppearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            // Blocks until the window has appeared.
            yield return SceneSystem.Instance.AppearLoadingWindow(loadingWindow, loadingType);
        }

        public IEnumerator DisappearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType)
        {
            yield return SceneSystem.Instance.DisappearLoadingWindow(loadingWindow, loadingType);
        }
        #endregion

        #region Level Generation
        protected const int LevelLengthOffset = 1;
        protected LevelGenerationData _config, _levelData;
        protected Transform _levelStartPoint, _levelParent;
        protected Vector3 _groundSpawnPosition;
        protected BaseLevelProperties _currentStartRampProps, _levelSupport, _randomlySelectedLevelGenerator;
        protected GameObject _currentObstacleProps, _levelEnd, _levelSplitters;
        /// <summary>
        /// Every part spawned through GenerateLevelFromPool is recorded here.
        /// </summary>
        protected List<BaseLevelProperties> _levelProperties = new List<BaseLevelProperties>();
        protected List<Vector3[]> _path = new List<Vector3[]>();
        protected int _pathAdditiveVectorCount, _pathAdditiveVectorCountTemp, _selectionCounter;
        protected bool edgeHit;
        /// <summary>
        /// Prefabs for pooled spawning, indexed first by the LevelPartType integer value and then
        /// by part index.
        /// </summary>
        protected List<List<BaseLevelProperties>> _availableLevels = new List<List<BaseLevelProperties>>();
        protected LevelCheck _levelCheck = new LevelCheck();

        protected virtual IEnumerator GenerateLevel() { yield break; }

        protected BaseLevelProperties GenerateLevelFromPool(LevelPartType type, int index, Vector3 position, Transform parent, bool isLast = false)
        {
            // Spawns from LeanPool with no rotation under the given parent. An out-of-range type
            // or index throws ArgumentOutOfRangeException from the list.
            var levelProperties = LeanPool.Spawn(_availableLevels[(int)type][index], position, Quaternion.identity, parent);
            _levelProperties.Add(levelProperties);
            return levelProperties;
        }

        protected void CheckForEdgeAttachmentAndRedirect(int index) { }

        protected void HandleFallBackLevel() { }

        protected bool abc(int a, int b) => false;
        #endregion
    }

    /// <summary>
    /// A level controller that carries its generation data, found by the ready state.
    /// </summary>
    public class BaseLevelController : MonoBehaviour
    {
        /// <summary>
        /// Generation settings held by this non-generic class, apart from the generic controller's
        /// _config and _levelData.
        /// </summary>
        public LevelGenerationData levelData;
    }
}
