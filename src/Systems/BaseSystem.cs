/*
 * Generic base for systems that register themselves with Galnono under their own type T. Awake
 * runs Init, which registers the first instance, runs the Initialize hook once and destroys the
 * GameObject of any later duplicate; OnDestroy runs DeInitialize. Load and Save call the optional
 * ISave implementation, then PostLoad or after PreSave.
 */
namespace LanroTra.Systems {
    using Save;
    using UnityEngine;

    [DisallowMultipleComponent]
    public class BaseSystem<T> : MonoBehaviour, ISystem, ISavable where T : BaseSystem<T> {
        private bool isInitialized = false;

        public static T Instance => Galnono.GetSystem<T>();

        protected void Awake() {
            Init();
        }

        protected virtual void Start() {}

        public void Init() {
            if (isInitialized)
                return;

            // A system of this type is already registered, so this copy removes its whole
            // GameObject rather than replacing the registry entry.
            if (Galnono.GetSystem<T>() != null) {
                Destroy(gameObject);
                return;
            }

            Galnono.AddSystem<T>(this);

            Initialize();

            isInitialized = true;
        }

        public virtual void Initialize() {}

        private void OnDestroy() {
            DeInitialize();

            isInitialized = false;
        }

        public virtual void DeInitialize() {}

        public void Load() {
            if (this is ISave save) {
                save.Load();
            }

            PostLoad();
        }

        public virtual void PostLoad() {}

        public virtual void PreSave() {}

        public void Save() {
            PreSave();

            if (this is ISave save)
                save.Save();
        }

        public virtual void SetDefaults() {}
    }
}
