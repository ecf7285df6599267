/*
 * Lifecycle contract pairing Initialize with DeInitialize for a system.
 */
namespace LanroTra.Systems
{
    public interface ISystem
    {
        void Initialize();
        void DeInitialize();
    }
}
