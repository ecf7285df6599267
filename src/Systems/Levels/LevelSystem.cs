/*
 * Keeps the player's level numbers and turns them into a level to load. SetLevel resolves the
 * entry in AllLevels from CurrentLevelNumber, applying the remote config rules for a forced base
 * game or frozen progression and looping back when the number passes the end of the list.
 * LoadLevel then picks the bonus or default controller by level index and hands it the level
 * together with the previous controller. Initialize registers the game-won handler and runs
 * SetLevel once; SetDefaults resumes from the highest level reached and loads it. Controllers
 * report back through LevelLoaded, which is forwarded as an event.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Levels.LevelController;
using LanroTra.Systems.Save;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using UnityEngine;
using System.Linq;
using LanroTra.Core.Debug;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.LevelEnd;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Publishing.RemoteConfig;

namespace LanroTra.Systems.Levels
{
    /// <summary>
    /// The negative order makes Unity run this component's Awake and Update before components with
    /// the default order 0.
    /// </summary>
    [DefaultExecutionOrder(-10)]
    [DisallowMultipleComponent]
    public class LevelSystem : BaseSystem<LevelSystem>, ILevelSystem
    {
        /// <summary>
        /// Entry used when the number runs past the list; with index 1, entry 0 is skipped when
        /// looping.
        /// </summary>
        private const int LOOP_LEVEL_INDEX = 1;


        [SerializeField] private Data.AllLevels allLeves;
        bool useLoopLevelFallback = false;
        #region Save Part

        [SavedAs("Galnono.Level.CumulativeLevel")]
        private int savedCumulativeLevel;
        [SavedAs("Galnono.Level.CurrentLevelNumber")]
        private int currentLevelNumber;
        /// <summary>
        /// Only IncreaseLevel changes this, through Mathf.Max, so it never decreases in this class.
        /// </summary>
        [SavedAs("Galnono.Level.HighestLevelNumber")]
        private int highestLevelNumber;

        #endregion


        public Data.AllLevels AllLevels => allLeves;
        /// <summary>
        /// Reads and writes the saved currentLevelNumber field, which IncreaseLevel also changes.
        /// </summary>
        public int CurrentLevelNumber { get => currentLevelNumber; set => currentLevelNumber = value; }
        public int HighestLevelNumber => highestLevelNumber;
        public ILevel CurrentLevel => currentLevel;


        public ILevelController CurrentLevelController => currentLevelController;
        /// <summary>
        /// False from the start of ConfigureAndLoadLevel until SetLevelContoller picks a
        /// controller, which happens before that controller's load coroutine runs.
        /// </summary>
        public bool IsLevelReady { get; private set; }
        public bool IsInitialized { get; private set; }
        public int CumulativeLevelNumber => savedCumulativeLevel;

        private List<ILevelController> _levelControllers;
        private ILevelController currentLevelController;
        private ILevelController previousLevelController;
        private ILevel currentLevel;
        private LanroTra.OrderLinker.LevelEnd.LevelEndController _levelEndController;
        private LevelUpController _levelUpController;
        private List<ILevelController> levelControllers
        {
            get
            {
                // Found once, inactive objects included, then cached; controllers created after
                // the first access are not in the list.
                return _levelControllers ??= new List<ILevelController>
                    (FindObjectsOfType<MonoBehaviour>(true).OfType<ILevelController>());
            }
        }
        #region Initialize&DeInitialize

        public override void Initialize()
        {
            base.Initialize();

            
            // Checked after base.Initialize, so a second call repeats the base work but skips the
            // rest.
            if (IsInitialized)
                return;

            // Without the level list nothing is registered and IsInitialized stays false, so a
            // later call tries again.
            if (allLeves == null)
            {
                LanroTra.Core.Debug.Console.ZLogError("Level.AllLevel", "please checkout instance all levels, Level System can't be initiliaze!");
                return;
            }





            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            _levelEndController = new LanroTra.OrderLinker.LevelEnd.LevelEndController();
            _levelEndController.Initialize();
            _levelUpController = new LevelUpController();
            // Picks the starting level and controller; nothing loads until ConfigureAndLoadLevel.
            SetLevel();
       

            IsInitialized = true;
        }
        public override void DeInitialize()
        {
            base.DeInitialize();

            // Skips teardown when Initialize never finished, e.g. when the level list was missing.
            if (IsInitialized == false)
                return;

            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            _levelEndController.DeInitialize();
            _levelUpController.Dispose();

            IsInitialized = false;
        }
        #endregion
        #region Defaults Part
        public override void SetDefaults()
        {
            base.SetDefaults();

            // Resumes at the highest level reached: current 3 with highest 8 loads index 8,
            // subject to the limits SetLevel applies.
            CurrentLevelNumber = highestLevelNumber;

            ConfigureAndLoadLevel();
        }

        /// <summary>
        /// Runs once per start, after the save has been read.
        /// </summary>
        public override void PostLoad()
        {
            base.PostLoad();
            // Loading therefore happens from PostLoad, through SetDefaults.
            SetDefaults();
        }
        #endregion

      

        #region Level Increment Part
        private void OnGameWon(GameWonEvent gameWonEvent)
        {
        }

        public void IncreaseLevel()
        {
            // Example: current 4 and highest 4 give 5 and 5; replaying from 2 with highest 7 gives
            // 3 and 7.
            currentLevelNumber++;
            highestLevelNumber = Mathf.Max(highestLevelNumber, currentLevelNumber);
        }

        public void AddCumulativeLevelComplete() => savedCumulativeLevel++;


        #endregion


        #region Level Selections

        public void SetLevelIndex(int levelIndex)
        {
            // No range check here; SetLevel handles a number past the end of the list on the next
            // load.
            CurrentLevelNumber = levelIndex;
        }
        public void SetCurrentLevelNumberViaID(string levelId)
        {
            // The first match wins for duplicate IDs; an unknown ID leaves the number unchanged.
            var level = allLeves.Levels.FirstOrDefault(p => p.ID == levelId);
            if (level != null)
                CurrentLevelNumber = allLeves.Levels.IndexOf(level);
        }
        public void ConfigureAndLoadLevel()
        {
            IsLevelReady = false;

            // The controller of the last load is kept, so SetLevelContoller hands it on as the
            // previous one.
            var levelController = currentLevelController;
            // SetLevel also assigns a controller by level type. Restoring the saved controller
            // afterwards keeps it current until SetLevelContoller moves it to previous.
            SetLevel();
            currentLevelController = levelController;
            LoadLevel();
        }

        /// <summary>
        /// Resolves currentLevel from CurrentLevelNumber and picks a controller by the level's
        /// LevelControllerType. A later SetLevelContoller may replace that controller choice when
        /// loading.
        /// </summary>
        protected virtual void SetLevel()
        {
            if (allLeves == null)
                return;
            // An empty list throws here. The null branch below runs only when entry 0 is null.
            var firstLevel = allLeves.Levels[0];


            currentLevel = firstLevel;
            currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == firstLevel.LevelControllerType);


            if (currentLevel == null)
            {
                // With the base game forced, entry 0's DependentGameLevelID becomes the level
                // number.
                if (RemoteConfigurationSystem.Instance.IsForceBaseGame)
                {
                    var data = allLeves.Levels[0] as LevelData;
                    if (data != null)
                    {
                        CurrentLevelNumber = data.DependentGameLevelID;

                        currentLevel = allLeves.Levels[CurrentLevelNumber];

                        currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);

                    }
                    else
                    {
                        Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nForceBaseGame has been enabled but no DependentGameLevelID has been declared in logic#1");

                    }
                }
                else
                    CurrentLevelNumber = GetCumulativeLevelByExperience(OrderSystem.Instance.Exp);

                #region TEMP
                // A number above the highest reached is replaced by the dependent level when that
                // level is lower or progression is frozen: current 12, highest 10 and dependent 4
                // give 4.
                if (CurrentLevelNumber > highestLevelNumber)
                { 
                    var data = allLeves.Levels[0] as LevelData;
                    if (data != null)
                    {
                        if (data.DependentGameLevelID<CurrentLevelNumber
                            ||
                            RemoteConfigurationSystem.Instance.IsFreezeProgression
                            )
                            CurrentLevelNumber = data.DependentGameLevelID;

                        
                        currentLevel = allLeves.Levels[CurrentLevelNumber];

                        currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);

                    }
                    else
                    {
                        Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nForceBaseGame has been enabled but no DependentGameLevelID has been declared in logic#2");
                    }
                
                
                }
                #endregion
            }

            // Past the end of the list, frozen progression jumps to the dependent level; otherwise
            // the number loops to LOOP_LEVEL_INDEX. For example, 20 levels and number 20 give 1.
            if (CurrentLevelNumber >= allLeves.Levels.Count)
            {
                if (RemoteConfigurationSystem.Instance.IsFreezeProgression)
                {
                    var data = allLeves.Levels[0] as LevelData;
                    if (data != null)
                    {
                        if (data.DependentGameLevelID < CurrentLevelNumber
                            ||
                            RemoteConfigurationSystem.Instance.IsFreezeProgression
                            )
                            CurrentLevelNumber = data.DependentGameLevelID;
                        else
                        {
                            Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nIsFreezeProgression has been enabled but no DependentGameLevelID has been declared in logic");
                        }
                         
                        currentLevel = allLeves.Levels[CurrentLevelNumber];

                        currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);
                    }
                    else
                    {
                        Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nIsFreezeProgression has been enabled but no DependentGameLevelID has been declared in logic#3");

                    }
                }
                else
                {
                    Console.ZLog("TEST", "looped");
                    CurrentLevelNumber = LOOP_LEVEL_INDEX;
                    currentLevel = allLeves.Levels[LOOP_LEVEL_INDEX];
                    
                    currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);
                }
                
            }
            else
            {


                // A negative number throws ArgumentOutOfRangeException here, since only the upper
                // bound is checked above.
                currentLevel = allLeves.Levels[CurrentLevelNumber];

                if (currentLevel != null)
                {

                    // Controllers are matched by exact runtime type, so a subclass of the
                    // controller type does not match.
                    currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);

                }
            }

            // With the flag set, a null entry at the chosen index falls back to LOOP_LEVEL_INDEX.
            if (useLoopLevelFallback)
            {

                if (currentLevel == null)
                {

                    CurrentLevelNumber = LOOP_LEVEL_INDEX;
                    currentLevel = allLeves.Levels[LOOP_LEVEL_INDEX];

                    currentLevelController = levelControllers.FirstOrDefault(c => c.GetType() == currentLevel.LevelControllerType);

                }
            }
            else
            {


                {
                    Console.ZLog("Level.AllLevel", $"Current level is wrong, please set correct level for level system");


                }
            }



           
        }


        /// <summary>
        /// Changes CurrentLevelNumber as a side effect whenever the forced or frozen branch is
        /// taken.
        /// </summary>
        public ILevel GetNextLevelOnLevelEnd()
        {
            if (RemoteConfigurationSystem.Instance.IsForceBaseGame)
            {
                var data = allLeves.Levels[0] as LevelData;
                if (data != null)
                {
                    CurrentLevelNumber = data.DependentGameLevelID;
                    return allLeves.Levels[CurrentLevelNumber];
                }
                else
                {
                    Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nForceBaseGame has been enabled but no DependentGameLevelID has been declared in logic#4");
                    // Entry 0 is returned when it is not LevelData.
                    return allLeves.Levels[0];
                }
            }
            else
                return GetNextLevel();

        }

        /// <summary>
        /// Null at the last index or when the next entry is not LevelData. With 10 levels and
        /// number 9, the test 9 + 1 &lt; 10 fails, so the result is null.
        /// </summary>
        public LevelData GetNextLevelData() => CurrentLevelNumber + 1 < allLeves.Levels.Count ? allLeves.Levels[CurrentLevelNumber + 1] as LevelData : null;

        /// <summary>
        /// With progression frozen the dependent level is returned again; otherwise the level at
        /// CurrentLevelNumber.
        /// </summary>
        public ILevel GetNextLevel()
        {
            if (RemoteConfigurationSystem.Instance.IsFreezeProgression)
            {
                var data = allLeves.Levels[0] as LevelData;
                if (data != null)
                {
                    CurrentLevelNumber = data.DependentGameLevelID;
                    return allLeves.Levels[CurrentLevelNumber];
                }
                else
                {
                    Console.ZLog("Level.RemoteConfig", $"RemoteConfigSystemSystem reports an error: \nIsFreezeProgression has been enabled but no DependentGameLevelID has been declared in logic4");

                    return allLeves.Levels[0];
                }
            }
            else
            {
               
              
                // Returns the entry at the current number without advancing it. It is the
                // following level only after the number has been raised, e.g. by IncreaseLevel.
                return allLeves.Levels[CurrentLevelNumber];
                
            }
        }

        public int GetCumulativeLevelByExperience(float exp)
        {
          
          
            
            return 0;
        }

        private void SetLevelContoller()
        {
            if (currentLevelController != null)
                if (previousLevelController != null)
                {
                    previousLevelController = currentLevelController;
                }

            int currentLevelIndex = CurrentLevelNumber;

            // Every SpecificLevelSceneNumber-th index, 0 included, gets the bonus controller. With
            // 5 that means 0, 5, 10. A value of 0 means no bonus levels.
            if (allLeves.SpecificLevelSceneNumber != 0 && currentLevelIndex % allLeves.SpecificLevelSceneNumber== 0)
            {
                // A controller in the scene must match both the scene path and the exact type of
                // AllLevels.BonusLevelController. With none, currentLevelController becomes null
                // and LoadLevel fails on it.
                previousLevelController = currentLevelController;

                currentLevelController = levelControllers.FirstOrDefault
                    (x => x.SceneReference.ScenePath == allLeves.BonusLevelController.SceneReference.ScenePath &&
                    x?.GetType() == allLeves.BonusLevelController.GetType());

                // Marked ready once a controller is chosen, before its load coroutine has run.
                IsLevelReady = true;

                return;
            }

            else
            {
                {
                    previousLevelController = currentLevelController;

                    // Same lookup against AllLevels.DefaultLevelController, used for every other
                    // index.
                    currentLevelController = levelControllers.FirstOrDefault
                        (x => x.SceneReference.ScenePath == allLeves.DefaultLevelController.SceneReference.ScenePath
                        && x?.GetType() == allLeves.DefaultLevelController.GetType());

                    IsLevelReady = true;

                    return;
                }
               
            }
            
            

           
        }
       
        private void LoadLevel()
        {
            SetLevelContoller();
            // When the previous controller shares a scene with the chosen one, the chosen
            // controller unloads the previous one's assets itself.
            currentLevelController.LoadLevel(currentLevel, previousLevelController);


        
        }

        public void LevelLoaded<T>(T level, object levelRef = null) where T : ILevel
        {
            // Called from the level controller's load coroutine; levelRef defaults to null.
            EventManager.Send(LevelLoadedEvent.Create(level, levelRef));
        }

        public void LevelUnLoaded()
        {
            EventManager.Send(LevelUnloadedEvent.Create());
        }
        #endregion
        private bool IsBonusLevelController(ILevelController x) => x.SceneReference != null && x.SceneReference.ScenePath == allLeves.BonusLevelController.SceneReference.ScenePath;

    }
}
