/*
 * Holds one save key string, whose text equals the constant's name.
 */
namespace LanroTra.Systems.Save
{
    public static class SaveStatusKeys
    {
        public const string FIRST_RUN = "FIRST_RUN";
    }
}
