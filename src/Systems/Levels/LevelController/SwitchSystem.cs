namespace LanroTra.Systems.Levels.LevelController
{
    /// <summary>
    /// Feature switch; every switch is on, so the session flag alone picks the loading style.
    /// </summary>
    public static class SwitchSystem
    {
        public static bool Checking(int id, float value) => true;
    }
}
