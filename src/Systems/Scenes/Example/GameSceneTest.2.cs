using LanroTra.Serializers;
using DalroTra.Systems;
using UnityEngine;

namespace LanroTra.Systems.Scenes.Example
{
    /// <summary>
    /// Empty component, kept only so it can be attached to a scene object.
    /// </summary>
    public class GameSceneTest : MonoBehaviour
    {
    }
}
