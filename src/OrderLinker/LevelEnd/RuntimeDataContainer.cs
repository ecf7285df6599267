using LanroTra.OrderLinker.Analytics;
using LanroTra.Systems.Save;

namespace LanroTra.OrderLinker.LevelEnd
{
    /// <summary>
    /// Runtime records for level analytics. Nothing records runtime level data in this game, so the
    /// existence checks are false and finalizing sends only the event.
    /// </summary>
    public static class RuntimeDataContainer
    {
        private static int _cumulativeLevelOfGachaUsedBonus;

        public static bool IsProgressNotSavedBefore => !SaveSystem.HasSave();

        public static void SetCumulativeLevelOfGachaUsedBonus(int cumulativeLevel)
        {
            _cumulativeLevelOfGachaUsedBonus = cumulativeLevel;
        }

        public static bool IsCumulativeLevelDataExists(int cumulativeLevel)
        {
            return false;
        }

        public static bool IsLevelDataExists(int level)
        {
            return false;
        }

        public static void FinalizeRuntimeDataOfCumulativeLevelDataAndSendAnalyticsEvent(int cumulativeLevel)
        {
            AnalyticsController.SendAnalyticsEvent("cumulative_level_completed", "level", cumulativeLevel);
        }

        public static void FinalizeRuntimeDataOfLevelDataAndSendAnalyticsEvent(int level)
        {
            AnalyticsController.SendAnalyticsEvent("level_completed", "level", level);
        }
    }
}
