/*
 * An interface whose only member is a static Instance that forwards to LevelSystem.Instance.
 */
namespace LanroTra.Systems.Levels
{
    public interface ILevelSystem
    {
        static ILevelSystem Instance => LevelSystem.Instance;
    }
}
