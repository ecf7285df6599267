using Cysharp.Threading.Tasks;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding
{
    /// <summary>
    /// Loads a prefab by its address from Resources and instantiates it.
    /// </summary>
    public static class AddressablesManager
    {
        public static async UniTask<T> LoadFromAddress<T>(string address, Vector3 position = default, Transform parentTransform = null, bool activateOnLoad = true) where T : Object
        {
            var instance = Object.Instantiate((GameObject)Resources.Load(address), parentTransform);
            instance.transform.position = position;
            instance.SetActive(activateOnLoad);
            return (T)(Object)instance;
        }
    }
}
