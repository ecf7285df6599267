/*
 * Keeps game state in a key-value SaveData, serialized to binary and stored both as a file under
 * the persistent data path and as a base64 copy in PlayerPrefs. Read loads the file, else the
 * PlayerPrefs copy, else starts empty, then LoadAll copies stored values into the [SavedAs] fields
 * of each ISavable MonoBehaviour in the scene. Write goes the other way through SaveAll before
 * serializing. Get and Set consult directWritableSaveData before saveData. Writes happen on pause,
 * on quit, and from a coroutine that, once the app has resumed from a pause, writes every
 * HIBRIT_SAVE_DURATION seconds.
 */
using Sirenix.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lofelt.NiceVibrations;
using UnityEngine;

namespace LanroTra.Systems.Save
{
    [DisallowMultipleComponent]
    [DefaultExecutionOrder(-998)]
    public partial class SaveSystem : BaseSystem<SaveSystem>
    {
        #region PRIVATE
        
        #region Consts

        /// <summary>
        /// Seconds between periodic writes, measured in UTC wall-clock time; after a two-minute
        /// pause, the first frame after resuming already writes.
        /// </summary>
        private const int HIBRIT_SAVE_DURATION = 90;

        #endregion
        
        #region Properties
        
        private static string SavePath => Application.persistentDataPath + "/SaveData";

        private static string SaveFileNameWithExtention => "save.sav";
        
        private static string SaveFullPath => SavePath + "/" + SaveFileNameWithExtention;

        /// <summary>
        /// Scoped by product name, so a product named "Game" uses the key "Game_SaveSystem_backup".
        /// </summary>
        private static string SavePrefsBackupKey => Application.productName + "_" + nameof(SaveSystem) + "_backup";

        /// <summary>
        /// Rebuilt from the scene on every LoadAll and SaveAll.
        /// </summary>
        private static List<ISavable> savables { get; set; } = new List<ISavable>();

        private DataFormat DataFormat => DataFormat.Binary;
        
        #endregion

        #region Fields

        [SerializeField, HideInInspector]
        private SaveData saveData;

        /// <summary>
        /// Holds keys registered by TryGetDirectWritable; Get returns these first, while Write
        /// serializes only saveData.
        /// </summary>
        [SerializeField, HideInInspector]
        private SaveData directWritableSaveData;

        /// <summary>
        /// True until Read finds a save file; while true, each Write stores FIRST_RUN as true.
        /// </summary>
        private bool isFirstRun;
        private bool isSessionFirstRead;
        /// <summary>
        /// Set on resume and never cleared after a write, so periodic writes continue until
        /// StartHibritSaveCoroutine runs again.
        /// </summary>
        private bool hibritSave;

        private Coroutine hibritSaveCoroutine;

        #endregion

        #endregion

        #region Initialization

        public override void Initialize()
        {
            // Both stores start empty; until Read runs, Get returns the caller's defaults and
            // records them in saveData.
            saveData = new SaveData();
            directWritableSaveData = new SaveData();
            isFirstRun = true;

            StartHibritSaveCoroutine();
        }

        #endregion

        #region Hibrit Save

        private void StartHibritSaveCoroutine()
        {
            // Stopping the previous coroutine keeps a single periodic writer.
            if (hibritSaveCoroutine != null)
                StopCoroutine(hibritSaveCoroutine);
            
            hibritSave = false;
            hibritSaveCoroutine = StartCoroutine(HibritSaveCoroutine());
        }

        private IEnumerator HibritSaveCoroutine()
        {
            var sawSaveFlagAtTime = DateTime.UtcNow;

            yield return null;
            
            while (true)
            {
                // DateTime.UtcNow rather than Time.time, so time spent paused counts toward the
                // interval.
                var isIntervalPassed = (DateTime.UtcNow - sawSaveFlagAtTime).TotalSeconds >= HIBRIT_SAVE_DURATION;

                if (hibritSave & isIntervalPassed)
                {
                    Write();

                    sawSaveFlagAtTime = DateTime.UtcNow;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        #endregion

        #region General APIs

        private void OnApplicationPause(bool pauseStatus)
        {
            // Unity passes false on resume; resuming only arms periodic saving, while pausing
            // writes at once.
            if (pauseStatus == false)
                hibritSave = true;
            else
                Write();
        }

        private void OnApplicationQuit()
        {
            Write();
        }
        
        public void Read()
        {
            if (DataFormat == DataFormat.Binary)
            {
                if (!Directory.Exists(SavePath))
                {
                    Directory.CreateDirectory(SavePath);
                }
                
                // Only the file decides first run, so a player restored from the PlayerPrefs
                // backup still counts as first run.
                isFirstRun = HasSave() == false;

                if (HasSave())
                {
                    // The backup is used only when the file is absent; an exception from reading
                    // or deserializing the file leaves Read.
                    saveData = SerializationUtility.DeserializeValue<SaveData>(File.ReadAllBytes(SaveFullPath), DataFormat);
                }
                else if (HasBackup())
                {
                    var base64 = PlayerPrefs.GetString(SavePrefsBackupKey);
                    var bytes = Convert.FromBase64String(base64);
                    saveData = SerializationUtility.DeserializeValue<SaveData>(bytes, DataFormat);
                }
                else
                {
                    saveData = new SaveData();
                }

                // Runs after saveData is replaced so savables receive the loaded values.
                LoadAll();
            }

            isSessionFirstRead = false;
        }
        
        public void Write()
        {
            if (DataFormat == DataFormat.Binary)
            {
                if (isFirstRun)
                    Set(SaveStatusKeys.FIRST_RUN, isFirstRun);

                // Pulls current field values from every savable into saveData so the bytes reflect
                // the present scene state.
                SaveAll();

                var bytes = SerializationUtility.SerializeValue(saveData, DataFormat);

                var base64 = Convert.ToBase64String(bytes);
                // The backup holds the same bytes as the file and is written first.
                PlayerPrefs.SetString(SavePrefsBackupKey, base64);

                File.WriteAllBytes(SaveFullPath, bytes);
            }
        }

        #endregion

        #region General API Setter and Getter

        public void Set<T>(string key, T value)
        {
            // A direct-writable key also goes into saveData below, so it ends up in both stores.
            if (directWritableSaveData.HasKey(key))
            {
                directWritableSaveData.Set(key, value);
            }
            
            if (saveData.HasKey(key) == false)
            {
                saveData.Set(key, value);
            }
            else
            {
                // Uses EqualityComparer<T>.Default, so a reference type without its own Equals
                // counts as different whenever a new instance is passed, and replaces the entry.
                var currentValue = saveData.Get(key, default(T));

                // if value is different from current save data value set it.
                if (EqualityComparer<T>.Default.Equals(currentValue, value) == false)
                {
                    saveData.Set(key, value);
                }

                // otherwise do not set it, it already exists.
            }
        }

        public void SetDefault<T>(string key, T value)
        {
            // Writes only when neither store has the key, so an existing value is never
            // overwritten.
            if (directWritableSaveData.HasKey(key))
            {
                return;
            }
            
            // Do not write it if save data already has it.
            if (saveData.HasKey(key))
                return;
            
            // If value is same with current value do not write it.
            if (EqualityComparer<T>.Default.Equals(saveData.Get<T>(key), value))
                return;
            
            saveData.Set(key, value);
        }

        public bool TryGetDirectWritable<T>(string key, ref T value) 
            where T : IDirectWritable, new()
        {
            var path = GetDirectWriteablePath(key);

            // A direct-writable file is read only when the main save file also exists; otherwise a
            // fresh value is created and initialized.
            if (HasSave() && File.Exists(path))
            {
                var bytes = File.ReadAllBytes(path);
                value = SerializationUtility.DeserializeValue<T>(bytes, DataFormat);
                
                // Only the first registration per key is kept; later calls return the file's value
                // but leave the stored entry unchanged.
                if (!directWritableSaveData.HasKey(key))
                {
                    directWritableSaveData.Set(key, value);
                }
                
                return true;
            }

            value = new T();
            value.InitializeValue();

            if (!directWritableSaveData.HasKey(key))
            {
                directWritableSaveData.Set(key, value);
            }

            return false;
        }

        public T Get<T>(string key, T defaultValue = default)
        {
            if (directWritableSaveData.HasKey(key))
            {
                return directWritableSaveData.Get<T>(key);
            }
            
            if (saveData.HasKey(key))
                return saveData.Get(key, defaultValue);

            // Reading a missing key stores its default, so the next Write persists it;
            // Get("coins", 10) on empty data records 10.
            saveData.Set(key, defaultValue);
            return defaultValue;
        }

        /// <summary>
        /// Each [SavedAs] field is read under its key as its own type, its current value being the
        /// default; Load then runs PostLoad on the loaded values.
        /// </summary>
        public void Load<T>(T target) where T : ISavable
        {
            // Get is invoked reflectively with the field's type and its current value as default,
            // so a missing key keeps the field's value and records it; target.Load() runs after
            // every field is assigned.
            foreach (var (field, key) in GetSavedFields(target))
                field.SetValue(target, typeof(SaveSystem).GetMethod(nameof(Get)).MakeGenericMethod(field.FieldType).Invoke(this, new[] { key, field.GetValue(target) }));

            target.Load();
        }

        /// <summary>
        /// Save runs PreSave first; then each [SavedAs] field is written under its key.
        /// </summary>
        public void Save<T>(T source) where T : ISavable
        {
            // The savable's Save hook runs before its fields are read, so changes it makes land in
            // this write.
            source.Save();

            foreach (var (field, key) in GetSavedFields(source))
                typeof(SaveSystem).GetMethod(nameof(Set)).MakeGenericMethod(field.FieldType).Invoke(this, new[] { key, field.GetValue(source) });
        }

        public void SaveDefaults<T>(T source) where T : ISavable
        {
            // Only calls the savable's SetDefaults; nothing in saveData changes here.
            source.SetDefaults();
        }

        private static IEnumerable<(FieldInfo field, string key)> GetSavedFields(object savable)
        {
            // Without DeclaredOnly, public and protected inherited fields are returned but private
            // fields of base classes are not; fields lacking SavedAsAttribute or with a null Key
            // are dropped.
            return savable.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(field => (field, field.GetCustomAttribute<SavedAsAttribute>()?.Key))
                .Where(saved => saved.Key != null);
        }
        
        #endregion
        
        #region Save & File Actions

        private static string GetDirectWriteablePath(string key = "")
        {
            // No key gives the folder path ending in a slash; "level" gives
            // ".../DirectWritable/level.sav".
            if (string.IsNullOrEmpty(key))
                return Application.persistentDataPath + "/DirectWritable/" + key;
            
            return Application.persistentDataPath + "/DirectWritable/" + key + ".sav";
        }

        public static bool HasSave()
        {
            return File.Exists(SaveFullPath);
        }

        public static bool HasBackup()
        {
            return PlayerPrefs.HasKey(SavePrefsBackupKey);
        }

        /// <summary>
        /// Deleting the file leaves the PlayerPrefs backup, which the next Read would then load.
        /// </summary>
        public static void DeleteSave()
        {
            if (HasSave())
            {
                File.Delete(SaveFullPath);
            }
        }

        public static void DeleteBackup()
        {
            if (HasBackup())
            {
                PlayerPrefs.DeleteKey(SavePrefsBackupKey);
            }
        }
        #endregion

        #region Save & Load Methods

        public void LoadAll()
        {
            // FindObjectsOfType skips inactive objects, so ISavables on disabled GameObjects are
            // neither loaded nor saved.
            savables = new List<ISavable>(FindObjectsOfType<MonoBehaviour>().OfType<ISavable>());

            foreach (var savable in savables)
            {
                Load(savable);
            }
        }

        public void SaveAll()
        {
            savables = new List<ISavable>(FindObjectsOfType<MonoBehaviour>().OfType<ISavable>());

            foreach (var savable in savables)
            {
                Save(savable);
            }
        }
        
        #endregion
    }
}
