/*
 * Keys for character save entries; Base defaults to true.
 */
namespace LanroTra.Systems.Save.Strategy
{
    public enum CharacterNames
    {
        Base,
        Gooner,
    }
}
