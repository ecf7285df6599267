using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.Systems.EventSystem;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.Tutorial
{
    /// <summary>
    /// Owns the hand tutorial prefabs set in the Inspector; the created tutorials are held through
    /// IHandTutorial.
    /// </summary>
    public class TutorialSystem : BaseSystem<TutorialSystem>
    {
        [SerializeField] private List<BaseHandTutorial> handTutorialPrefabs;

        private RectTransform _safeAreaRectTransform;
        private List<IHandTutorial> _handTutorials;

        public List<BaseHandTutorial> HandTutorialPrefabs => null;

        public override void Initialize()
        {
        }

        /// <summary>
        /// The prefab argument is optional, and T must derive from BaseHandTutorial.
        /// </summary>
        public T ForceGet<T>(IHandTutorial prefab = null) where T : BaseHandTutorial
        {
            return null;
        }

        /// <summary>
        /// Delay and duration are nullable, so passing nothing is distinct from passing zero.
        /// </summary>
        public void Hide<T>(float? delay = null, float? duration = null) where T : BaseHandTutorial
        {
        }
    }
}
