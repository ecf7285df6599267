using Cysharp.Threading.Tasks;
using DG.Tweening;
using LanroTra.Systems;
using LanroTra.UI.Onboarding;
using LanroTra.UI.Orders;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding
{
    /// <summary>
    /// Tutorial views on the game UI canvas: the dialogue box, the tapping hand and the input
    /// blocker.
    /// </summary>
    public class ViewUtils : BaseSystem<ViewUtils>
    {
        [SerializeField] private DialogueBoxView dialogueBoxView;
        [SerializeField] private TutorialHandView tutorialHandView;
        [SerializeField] private GameObject inputBlocker;

        public UniTask ShowInputBlocker()
        {
            inputBlocker.SetActive(true);
            return UniTask.CompletedTask;
        }

        public void ShowTutorialDialog(Vector2 screenPoint, Vector2 canvasPosition, string text)
        {
            dialogueBoxView.gameObject.SetActive(true);
            dialogueBoxView.UpdateView(text, canvasPosition);
        }

        /// <summary>
        /// Also hides the input blocker; nothing else does.
        /// </summary>
        public void CleanupDialogBox()
        {
            dialogueBoxView.gameObject.SetActive(false);
            inputBlocker.SetActive(false);
        }

        public void ShowTappingHand(Vector2 position)
        {
            tutorialHandView.gameObject.SetActive(true);
            tutorialHandView.PlayClicking(position);
        }

        public void CleanupTappingHand()
        {
            tutorialHandView.gameObject.SetActive(false);
        }

        /// <summary>
        /// A scale punch on the target; completes when it ends.
        /// </summary>
        public async UniTask PlayMagnifyEffectForTarget(Transform target, Vector2 size = default)
        {
            await target.DOPunchScale(Vector3.one * 0.2f, 0.5f);
        }

        public void SpawnOrderLinkAnimationForUI(Vector2 position, FeedbackType feedbackType)
        {
            tutorialHandView.PlayClicking(position);
        }
    }
}
