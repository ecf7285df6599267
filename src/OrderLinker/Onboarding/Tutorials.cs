/*
 * Fixed English dialog texts for the onboarding steps. The two order texts hold composite-format
 * placeholders that take one and three values.
 */
namespace LanroTra.OrderLinker.Onboarding
{
    /// <summary>
    /// Dialog texts of the onboarding modules.
    /// </summary>
    public static class Tutorials
    {
        public const string SIMULATION_UPGRADE_MENU = "Spend your coins on upgrades here.";
        public const string SIMULATION_UPGRADE_SPEED = "Upgrade a piece to make it worth more.";
        public const string SIMULATION_UPGRADE_INCOME = "Every upgrade raises your income.";
        public const string ORDERS_NEW = "New orders! Claim one within {0} minutes.";
        public const string ORDERS_SELECTED = "This order needs {0}, {1} and {2}.";
    }
}
