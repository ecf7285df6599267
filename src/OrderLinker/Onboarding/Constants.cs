/*
 * Onboarding constants: default and minimum command wait times in seconds, a key string for the
 * unlocked night background, and Addressables keys for onboarding assets.
 */
namespace LanroTra.OrderLinker.Onboarding
{
    public static class Constants
    {
        public const float COMMAND_DEFAULT_WAIT_SECONDS = 0.5f;
        public const float COMMAND_MINIMUM_WAIT_SECONDS = 0.25f;
        public const string BACKGROUND_UNLOCKED_NIGHT_KEY_STRING = "BackgroundUnlockedNight";

        public static class Addressables
        {
            public static class Onboarding
            {
                /// <summary>
                /// Each key string repeats the full path of its own constant within this class.
                /// </summary>
                public const string OverlayPrefab = "Constants.Addressables.Onboarding.OverlayPrefab";
                public const string TutorialHand = "Constants.Addressables.Onboarding.TutorialHand";
                public const string DialogueBox = "Constants.Addressables.Onboarding.DialogueBox";
            }
        }
    }
}
