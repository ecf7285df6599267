/*
 * Rewarded ad categories held as string constants. A const value is compiled into each caller, so
 * changing one affects code in other assemblies only after that code is rebuilt. Matching is plain
 * string equality, and the same text can appear here and among the sources.
 */
namespace LanroTra.Systems.Publishing.Ad
{
    /// <summary>
    /// Rewarded ad categories; each value is its own name.
    /// </summary>
    public static class RewardedAdCategories
    {
        /// <summary>
        /// Same text as RewardedAdSources.EMPTY, so the bare string alone does not show which table
        /// it came from.
        /// </summary>
        public const string EMPTY = "EMPTY";
        /// <summary>
        /// Spelled with an underscore, unlike RewardedAdSources.GAINMORE. String equality is exact,
        /// so "GAIN_MORE" and "GAINMORE" never match.
        /// </summary>
        public const string GAIN_MORE = "GAIN_MORE";
        /// <summary>
        /// OrderGainAnalytics and SpeedUpAnalytics both use this same text as RewardedCategory.
        /// Their ads share one category, and only RewardedItem ("order_gain" or "speed_up") tells
        /// them apart.
        /// </summary>
        public const string REWARDED_BOOSTER = "REWARDED_BOOSTER";
        public const string FAIL_SAVE = "FAIL_SAVE";
        /// <summary>
        /// Comparison is case-sensitive, so "ads" or "Ads" does not equal this value.
        /// </summary>
        public const string ADS = "ADS";
        /// <summary>
        /// Written without an underscore here, while the matching source is OFFER_WALL.
        /// </summary>
        public const string OFFERWALL = "OFFERWALL";
        public const string REWARDED_CHEST = "REWARDED_CHEST";
        public const string CHEST_REASON = "CHEST_REASON";
        public const string NOT_ENOUGH_COIN = "NOT_ENOUGH_COIN";
        public const string BACKGROUND_SOUND = "BACKGROUND_SOUND";
        public const string DIAS_JUMP = "DIAS_JUMP";
        /// <summary>
        /// HIGH_JUMP, MISSION_ADDITIONAL_REWARD, MISSION_ALL_COMPLETE, MISSION_PANEL,
        /// SEE_PERFECT_SET and STAGE_UNLOCK have identical text in RewardedAdSources, so a string
        /// check cannot tell a category from a source.
        /// </summary>
        public const string HIGH_JUMP = "HIGH_JUMP";
        public const string BIRD_TRACK = "BIRD_TRACK";
        public const string CANDY_UNLOCK = "CANDY_UNLOCK";
        public const string CHAPTER_UNLOCK = "CHAPTER_UNLOCK";
        public const string DAILY_CHALLENGE = "DAILY_CHALLENGE";
        public const string DAILY_CHALLENGE_LOCK = "DAILY_CHALLENGE_LOCK";
        public const string DAILY_CHEST = "DAILY_CHEST";
        public const string EASTER_WHEEL_EVENT = "EASTER_WHEEL_EVENT";
        public const string FREE_OFFER_UI = "FREE_OFFER_UI";
        public const string FREE_SKIN = "FREE_SKIN";
        public const string IN_GAME_UM = "IN_GAME_UM";
        public const string INVENTORY_COIN = "INVENTORY_COIN";
        public const string INVENTORY_OPEN = "INVENTORY_OPEN";
        public const string INVENTORY_UPGRADE = "INVENTORY_UPGRADE";
        public const string ITEM_SPAWN = "ITEM_SPAWN";
        public const string LEVEL_PASS_BIG_REWARD = "LEVEL_PASS_BIG_REWARD";
        public const string LONG_WIN_RACE = "LONG_WIN_RACE";
        public const string MINIGAME_TIMER = "MINIGAME_TIMER";
        public const string MISSION_ADDITIONAL_REWARD = "MISSION_ADDITIONAL_REWARD";
        public const string MISSION_ALL_COMPLETE = "MISSION_ALL_COMPLETE";
        public const string MISSION_PANEL = "MISSION_PANEL";
        public const string NO_REFRESH_FORDWARD = "NO_REFRESH_FORDWARD";
        public const string PLAY_PROGRESS_UPGRADE = "PLAY_PROGRESS_UPGRADE";
        /// <summary>
        /// "POPUP_COIN" has no underscore inside POPUP, while the sources use "POP_UP". A substring
        /// search for "POP_UP" therefore misses this value.
        /// </summary>
        public const string POPUP_COIN = "POPUP_COIN";
        public const string RESULT_REWARD = "RESULT_REWARD";
        public const string REWARDED_CARDS = "REWARDED_CARDS";
        public const string RISKY_WALL = "RISKY_WALL";
        public const string SEE_PERFECT_SET = "SEE_PERFECT_SET";
        public const string SKIP_CHALLENGE = "SKIP_CHALLENGE";
        public const string SLOW_DELIVERY = "SLOW_DELIVERY";
        public const string SPECIAL_MODE = "SPECIAL_MODE";
        public const string STAGE_UNLOCK = "STAGE_UNLOCK";
        public const string STAGE_WIN = "STAGE_WIN";
        public const string STAR_CHEST = "STAR_CHEST";
        public const string TREASURE_ADD_LEVEL = "TREASURE_ADD_LEVEL";
        public const string TREASURE_INC_PROB = "TREASURE_INC_PROB";
        public const string TREASURE_OPEN = "TREASURE_OPEN";
        public const string UNLOCK_PRO_TOOLS = "UNLOCK_PRO_TOOLS";
        public const string UNUSED = "UNUSED";
        public const string USE_PRO_TOOL = "USE_PRO_TOOL";
        public const string WHEEL_SPIN_BONUS = "WHEEL_SPIN_BONUS";
        public const string WHEEL_SPIN_BRONZE = "WHEEL_SPIN_BRONZE";
        public const string WHEEL_SPIN_GOLD = "WHEEL_SPIN_GOLD";
        public const string WHEEL_SPIN_SILVER = "WHEEL_SPIN_SILVER";
        public const string FAST_COLUMN = "FAST_COLUMN";
        public const string FOREVER_HEART = "FOREVER_HEART";
        /// <summary>
        /// Because these values are constants, they can serve directly as case labels in a switch
        /// over a category string.
        /// </summary>
        public const string GENERAL_AD_NOT_READY = "GENERAL_AD_NOT_READY";
    }
}
