/*
 * Rewarded ad sources held as string constants, a table separate from the categories, so an ad
 * call carries one value from each. Several entries differ only by an underscore or a suffix, and
 * since equality is exact, each spelling counts as a different source.
 */
namespace LanroTra.Systems.Publishing.Ad
{
    /// <summary>
    /// Rewarded ad sources; each value is its own name.
    /// </summary>
    public static class RewardedAdSources
    {
        /// <summary>
        /// Same text as RewardedAdCategories.EMPTY.
        /// </summary>
        public const string EMPTY = "EMPTY";
        public const string GAME = "GAME";
        public const string GIFT = "GIFT";
        public const string INSTANT = "INSTANT";
        /// <summary>
        /// INV_BUTTON, INVENTORY and INVENTORY_VIEW are three separate values. A
        /// StartsWith("INVENTORY") check matches the last two but not INV_BUTTON.
        /// </summary>
        public const string INV_BUTTON = "INV_BUTTON";
        public const string LOBBY = "LOBBY";
        public const string INVENTORY = "INVENTORY";
        public const string FAILPLAY = "FAILPLAY";
        public const string ALL_COLLECTED_BONUS = "ALL_COLLECTED_BONUS";
        public const string ALL_DAILY_COMPLETE = "ALL_DAILY_COMPLETE";
        public const string BACKGROUND_MUSIC = "BACKGROUND_MUSIC";
        /// <summary>
        /// OrderGainAnalytics and SpeedUpAnalytics both use "BUTTON" as RewardedSource, which is
        /// this exact text.
        /// </summary>
        public const string BUTTON = "BUTTON";
        public const string CREATIVE_ADS = "CREATIVE_ADS";
        public const string DAILY_REWARDS = "DAILY_REWARDS";
        public const string EXTRA_REWARD_DAILY_REWARD = "EXTRA_REWARD_DAILY_REWARD";
        public const string FEATURED_OFFER = "FEATURED_OFFER";
        /// <summary>
        /// No underscore here, while the category is GAIN_MORE, so code that maps one to the other
        /// cannot reuse the text.
        /// </summary>
        public const string GAINMORE = "GAINMORE";
        public const string GIFT_COLLECTOR = "GIFT_COLLECTOR";
        public const string GIVE_UP = "GIVE_UP";
        public const string HIDDEN_CHEST = "HIDDEN_CHEST";
        public const string HIGH_RISK_SCENARIOS = "HIGH_RISK_SCENARIOS";
        public const string HIGH_JUMP = "HIGH_JUMP";
        public const string INGAME = "INGAME";
        public const string INVENTORY_VIEW = "INVENTORY_VIEW";
        public const string LEVEL_BASE_POPUP = "LEVEL_BASE_POPUP";
        public const string LOCKED_ITEM = "LOCKED_ITEM";
        public const string MAIN_PANEL_BUTTONS = "MAIN_PANEL_BUTTONS";
        public const string MINI_GAME = "MINI_GAME";
        public const string MISSION_ADDITIONAL_REWARD = "MISSION_ADDITIONAL_REWARD";
        public const string MISSION_ALL_COMPLETE = "MISSION_ALL_COMPLETE";
        public const string MISSION_PANEL = "MISSION_PANEL";
        public const string MONETIZATION_SYSTEM = "MONETIZATION_SYSTEM";
        /// <summary>
        /// Written with an underscore here, while the category is OFFERWALL.
        /// </summary>
        public const string OFFER_WALL = "OFFER_WALL";
        public const string PLAY_STORE = "PLAY_STORE";
        /// <summary>
        /// POP_UP and POP_UPS differ by one letter and never compare equal, so each one counts as a
        /// separate source.
        /// </summary>
        public const string POP_UP = "POP_UP";
        public const string POP_UPS = "POP_UPS";
        public const string PROP = "PROP";
        public const string REFRESH_SHOP = "REFRESH_SHOP";
        public const string REWARD_SHOP = "REWARD_SHOP";
        public const string RISK_BUTTON = "RISK_BUTTON";
        public const string RISKY_WHEEL = "RISKY_WHEEL";
        public const string RIVAL = "RIVAL";
        public const string SAFE_BONUS = "SAFE_BONUS";
        public const string SCENARIOS = "SCENARIOS";
        public const string SELECT = "SELECT";
        public const string SEE_PERFECT_SET = "SEE_PERFECT_SET";
        public const string SHOP = "SHOP";
        public const string SKIP_A_TASK = "SKIP_A_TASK";
        /// <summary>
        /// SPIN, SPIN_WHEEL and the two notification values are four separate strings.
        /// StartsWith("SPIN_WHEEL") matches SPIN_WHEEL and both notification values, but not SPIN.
        /// </summary>
        public const string SPIN = "SPIN";
        public const string SPIN_WHEEL = "SPIN_WHEEL";
        public const string SPIN_WHEEL_NOTIFICATION = "SPIN_WHEEL_NOTIFICATION";
        /// <summary>
        /// Extends SPIN_WHEEL_NOTIFICATION with a suffix, so a test that the value contains
        /// "NOTIFICATION" matches both of them.
        /// </summary>
        public const string SPIN_WHEEL_NOTIFICATION_SMALL = "SPIN_WHEEL_NOTIFICATION_SMALL";
        public const string STAGE_UNLOCK = "STAGE_UNLOCK";
        public const string START_A_TASK = "START_A_TASK";
        public const string STORE = "STORE";
        public const string SUPER_MINI_GAME = "SUPER_MINI_GAME";
        public const string SUPER_MINI_GAME_TRACK = "SUPER_MINI_GAME_TRACK";
        public const string TIMEOUT_PLAY = "TIMEOUT_PLAY";
        public const string TRACK = "TRACK";
        public const string TRACK_EXTRA_REWARD = "TRACK_EXTRA_REWARD";
        public const string TREASURE_LEVEL_UP = "TREASURE_LEVEL_UP";
        public const string TRIVIA = "TRIVIA";
        public const string UNDO = "UNDO";
        public const string WIN_PLAY = "WIN_PLAY";
        public const string WIN_STREAK = "WIN_STREAK";
        /// <summary>
        /// Because these values are constants, they can serve directly as case labels in a switch
        /// over a source string.
        /// </summary>
        public const string SALE_LIST = "SALE_LIST";
    }
}
