/*
 * A single shared instance holds fixed tuning numbers in nested groups, read as
 * Provider.AssetsData.GetAnimatedItem.SwingDuration and the like. Every field is public and
 * writable, so a value changed through Provider is what every later reader sees.
 */
namespace LanroTra.Systems.GameSettingSystem
{
    /// <summary>
    /// Tuning values of the flying items and the onboarding overlay.
    /// </summary>
    public class GameSettingProvider
    {
        /// <summary>
        /// Built once when the type is first used. There is no setter, but the fields of the
        /// instance can still change.
        /// </summary>
        public static GameSettingProvider Provider { get; } = new GameSettingProvider();

        public float MainCanvasUnmaskedOrdersWidth = 0.8f;
        public Assets AssetsData = new Assets();

        public class Assets
        {
            public OverlaySettings OverlayView = new OverlaySettings();
            public AnimatedItemSettings GetAnimatedItem = new AnimatedItemSettings();
        }

        public class OverlaySettings
        {
            public float GridOutline = 0f;
        }

        public class AnimatedItemSettings
        {
            public float OriginalScale = 1f, RandomAngleInDegree = 15f, ItemGatherOffset = 20f, ItemGatherDuration = 0.3f;
            public float MinDelay = 0.4f, MaxDelay = 0.6f, OrdersOvershootDirMovement = 100f, OrderOvershootDirMovement = 100f;
            public float OvershootDuration = 0.2f, SwingDuration = 0.4f, SwingMagnitude = 1f, MinSwingDegree = -15f, MaxSwingDegree = 15f;
            public float FinalDuration = 0.4f, EndScale = 0.5f;
        }
    }
}
