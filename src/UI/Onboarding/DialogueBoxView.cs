/*
 * Shows one line of onboarding dialogue in a text box and moves that box to a given anchored
 * position.
 */
using TMPro;
using UnityEngine;

namespace LanroTra.UI.Onboarding
{
    public class DialogueBoxView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _DialogueText;
        [SerializeField] private RectTransform dialogueBoxRect;

        /// <summary>
        /// Text and position change together; the position is written to anchoredPosition, so it is
        /// measured from the box's anchors in its parent rect.
        /// </summary>
        public void UpdateView(string dialogue, Vector2 anchoredScreenPosition)
        {
            _DialogueText.text = dialogue;
            dialogueBoxRect.anchoredPosition = anchoredScreenPosition;
        }

        private void OnDestroy()
        {
            gameObject.SetActive(false);
        }
    }
}
