using UnityEngine;
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.Windows.AnimatedItem.Events
{
    /// <summary>
    /// Sent when a flying item starts, with its screen origin and follower count.
    /// </summary>
    public class IncreaseFollowersData : CustomEvent
    {
        public Vector2 Position { get; set; }
        public int Followers { get; set; }
    }
}
