/*
 * A static coin tally shared by all code, which stays zero until something writes it.
 */
namespace LanroTra.Systems.Currency
{
    public static class _PlayerVariables
    {
        public static int LevelCoinsEarned;
    }
}
