/*
 * Empty generic class whose type argument must have a parameterless constructor.
 */
using UnityEngine;

namespace ElephantSDK
{
    public class GenericNetworkManager<T> where T : new()
    {
    }
}
