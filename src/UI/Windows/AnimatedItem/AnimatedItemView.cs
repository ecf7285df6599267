/*
 * Pooled view that shows one item sprite in an Image; AnimatedItemWindow sets the sprite before
 * animating it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.AnimatedItem
{
    public class AnimatedItemView : MonoBehaviour
    {
        [SerializeField] private Image itemImage;

        public void UpdateView(Sprite itemSprite)
        {
            itemImage.sprite = itemSprite;
        }
    }
}
