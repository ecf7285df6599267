using UnityEngine;

namespace LanroTra.Systems.Scenes.Example
{
    /// <summary>
    /// Empty component, kept only so it can be attached to a scene object.
    /// </summary>
    public partial class GameSceneTest : MonoBehaviour
    {
    }
}
