namespace LanroTra.Systems.CollectableSystem
{
    /// <summary>
    /// Step and margins of the collectable grid on the canvas, read by the onboarding overlay.
    /// </summary>
    public static class CollectableGridSize
    {
        public static float step;
        public static float left;
        public static float top;
        public static float right;
        public static float bottom;
    }
}
