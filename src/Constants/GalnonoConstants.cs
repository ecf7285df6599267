/*
 * Game-wide constants: string keys for a material color, the gold currency and a saved level-up
 * flag, plus multipliers named for special orders and rewarded videos.
 */
namespace LanroTra.Constants
{
    public struct GalnonoConstants
    {
        public const string TOONY_EMISSION_COLOR = "_EmissionColor";
        public const string GOLD_CURRENCY = "GOLD";
        public const string PLAYER_PREFS_REACHED_LEVEL_UP_CONDITIONS = "ReachedLevelUpConditions";

        public const float SPECIAL_ORDER_PRICE_MULTIPLIER = 2;
        public const float SPECIAL_ORDER_EXPERIENCE_MULTIPLIER = 1.5f;
        
        public const float REWARDED_VIDEO_COIN_MULTIPLIER = 2;
        public const float REWARDED_VIDEO_XP_MULTIPLIER = 2;
    }
}
