/*
 * Empty MonoBehaviour base, generic over a T that derives from BaseSystem<T>.
 */
using UnityEngine;

namespace LanroTra.Systems
{
    public abstract class BaseSubSystem<T> : MonoBehaviour where T : BaseSystem<T> { }
}
