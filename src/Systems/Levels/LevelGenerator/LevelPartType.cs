/*
 * NORMAL is the only value and equals 0, so it is every such field's default.
 */
namespace LanroTra.Systems.Levels.LevelGenerator
{
    public enum LevelPartType { NORMAL }
}
