/*
 * Contract for releasing held assets, either all at once or one given asset.
 */
namespace LanroTra.Systems.AddressableSystem
{
    public interface IReleaseableAsyncOperationHandleHolder<T>
    {
        void ReleaseAll();
        void ReleaseTargetAsset(T asset);
    }
}
