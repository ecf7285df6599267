/*
 * Event payload that asks AnimatedItemWindow to fly an item sprite from a UI rect to a target,
 * carrying a follower count that is passed on unchanged.
 */
using UnityEngine;
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.Windows.AnimatedItem.Events
{
    public class AnimateItemEvent : CustomEvent
    {
        public Sprite ItemSprite { get; private set; }
        public int Followers { get; private set; }
        public RectTransform Origin { get; private set; }
        public AnimatedItemTargetType Target { get; private set; }

        /// <summary>
        /// The setters are private, so Create is the only member that fills the properties. Origin
        /// is read for its world position when the event is handled, so it must still exist then.
        /// </summary>
        public static AnimateItemEvent Create(Sprite itemSprite, int followers, RectTransform origin,
            AnimatedItemTargetType target)
        {
            return new AnimateItemEvent() { ItemSprite = itemSprite, Followers = followers, Origin = origin , Target = target};
        }
    }
}
