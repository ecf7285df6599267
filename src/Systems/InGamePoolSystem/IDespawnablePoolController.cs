/*
 * A pool controller that can despawn all of its objects in one call.
 */
namespace LanroTra.Systems.InGamePoolSystem
{
    public interface IDespawnablePoolController
    {
        public void DespawnAll();
    }
}
