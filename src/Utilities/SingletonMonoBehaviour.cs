using UnityEngine;

namespace LanroTra.Utilities
{
    /// <summary>
    /// <para>
    /// Easy MonoBehaviour Singleton. If you want a singleton, just extend it.
    /// Instead of overriding Awake/OnDestroy/OnApplicationQuit, override Initialize and DeInitialize.
    /// </para>
    /// <para>
    /// Can be loaded from Resources if the gameobject is named exactly as the singleton with Singleton suffix. E.g. EmailSingleton.
    /// The prefab for this must be placed into resource folder - Assets/Resources/EmailSingleton.
    /// </para>
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        //Statics from normal singleton:
        //========================================================
        /// <summary>
        /// Whenever this is first true, the instance had actually first been initialized.
        /// </summary>
        private static bool isInitialized;
        public static bool IsInitialized => isInitialized;

        private static bool isShuttingDown;
        private static object lockObject = new object();
        public static bool HasInstance => instance != null;

        private static T instance = null;
        /// <summary>
        /// Reading Instance creates or finds the object on demand, so it can return null only when
        /// creation is refused during shutdown or fails.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (isShuttingDown || instance == null)
                {
                    CreateInstance();
                }

                return instance;
            }
        }
        //========================================================

        /// <summary>
        /// Makes it easy to notice when you're doing something wrong.
        /// Note: Default Unity behaviour is to execute Awake and OnDestroy. OnApplicationQuit isn't called afterwards.
        /// https://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationQuit.html
        /// </summary>
        protected void Awake()
        {
            // A second copy awakening while playing is destroyed so the first one keeps the slot;
            // outside play mode the stale reference is dropped instead.
            if (instance != null && instance != this)
            {
                if (Application.isPlaying)
                {
                    Debug.LogWarning("There was Awake/OnDestroy mismatch with " + instance);
                    Destroy(gameObject);
                    return;
                }
                else
                {
                    instance = null;
                }
            }

            instance = (T)this;

            // Initialize runs once per live instance; OnDestroy and OnApplicationQuit reset the
            // flag so a later instance initializes again.
            if (!isInitialized)
            {
                isInitialized = true;
                Initialize();
                return;
            }
        }

        protected virtual void OnDestroy()
        {
            // Only the registered instance tears down, so a destroyed duplicate leaves the shared
            // state alone.
            if (instance == this)
            {
                DeInitialize();

                instance = null;
                isInitialized = false;
            }
        }

        protected virtual void OnApplicationQuit()
        {
            if (instance == this)
            {
                DeInitialize();

                instance = null;
                isInitialized = false;
            }
        }

        /// <summary>
        /// Placed here for usability, so that Awake is only called once.
        /// </summary>
        protected virtual void Initialize() { }

        /// <summary>
        /// Placed here for usability, so that OnDestroy and OnApplicationQuit are only called once.
        /// </summary>
        protected virtual void DeInitialize() { }

        /// <summary>
        /// Do not invoke this method at all.
        /// </summary>
        private static void CreateInstance()
        {
            if (isShuttingDown)
            {
                return;
            }

            lock (lockObject)
            {
                // Rechecked under the lock so two callers cannot both create an instance.
                if (instance != null || isShuttingDown)
                {
                    return;
                }

                instance = FindObjectOfType<T>();

                if (instance != null || isShuttingDown)
                {
                    return;
                }

                // A prefab in Resources named after the type is preferred over a bare new
                // GameObject.
                var prefabs = Resources.LoadAll<T>(typeof(T).Name);

                if (prefabs.Length > 0)
                {
                    instance = Instantiate(prefabs[0]);
                }
                else
                {
                    instance = new GameObject(typeof(T).Name + typeof(T).Namespace + "Singleton").AddComponent<T>();
                }

                // Keeps the created instance across scene loads.
                DontDestroyOnLoad(instance);
            }

            if (instance != null)
            {
                // Awake is called explicitly so registration and Initialize happen before Instance
                // returns; the Awake guard stops Initialize from running twice if Unity also calls
                // it.
                instance.Awake();
            }
            else
            {
                Debug.LogWarning("The instance is not initialized.");
            }
        }
    }
}
