/*
 * Spawns hand tutorials from serialized prefabs under the SafeArea RectTransform, keeps one
 * instance per exact type, and shows or hides them by type. Initialize must run first, since it
 * finds SafeArea and creates the list that ForceGet and Hide search.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.Systems.EventSystem;
using LanroTra.Utility.Extentions;
using Lean.Pool;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.Tutorial
{
    public class TutorialSystem : BaseSystem<TutorialSystem>
    {
        [SerializeField] private List<BaseHandTutorial> handTutorialPrefabs;

        private RectTransform _safeAreaRectTransform;
        private List<IHandTutorial> _handTutorials;

        public List<BaseHandTutorial> HandTutorialPrefabs => handTutorialPrefabs;

        public override void Initialize()
        {
            base.Initialize();

            _safeAreaRectTransform = gameObject.FindComponent<RectTransform>("SafeArea");
            _handTutorials = new List<IHandTutorial>();
        }

        public T ForceGet<T>(IHandTutorial prefab = null) where T : BaseHandTutorial
        {
            // Matches the exact runtime type, so an instance of a subclass of T is not reused as
            // T.
            var handTutorial = (T)_handTutorials.Find(item => item.GetType() == typeof(T));

            if (handTutorial == null)
            {
                // Falls back to the first serialized prefab of exactly type T.
                var handTutorialPrefab = (BaseHandTutorial)prefab ?? handTutorialPrefabs.Find(item => item.GetType() == typeof(T));
                // A passed prefab must be a T for this cast to succeed; the instance is spawned
                // under SafeArea and cached, so later calls reuse it.
                handTutorial = (T)LeanPool.Spawn(handTutorialPrefab, _safeAreaRectTransform);

                if (!handTutorial.IsInitialized) handTutorial.ForceInitialize();
                _handTutorials.Add(handTutorial);
            }

            // The hands have no fade of their own, so the duration brings their alpha up.
            handTutorial.SetActive();
            handTutorial.Appear(duration: 0.4f);
            return handTutorial;
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : BaseHandTutorial
        {
            var handTutorial = _handTutorials.Find(item => item.GetType() == typeof(T)) as T;

            // Does nothing when no instance of T has been spawned yet.
            handTutorial?.Disappear(delay, duration);
        }
    }
}
