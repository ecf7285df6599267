/*
 * Spawns from data of type T and despawns; the in keyword makes T contravariant.
 */
namespace LanroTra.Systems.Levels.Managers
{
    public interface ISpawnManager<in T>
    {
        public void Spawn(T data);

        public void Despawn();
    }
}
