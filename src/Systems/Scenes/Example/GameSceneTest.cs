/*
 * Behaviour whose Start coroutine only waits, through Galnono, until SceneSystem is initialized,
 * then ends.
 */
using System.Collections;
using LanroTra.Systems.Scenes;
using LanroTra.Systems.Scenes.Events;
using UnityEngine;

namespace LanroTra.Systems.Scenes.Example
{
    public partial class GameSceneTest : MonoBehaviour
    {
        private IEnumerator Start()
        {
            yield return Galnono.WaitForInitialize<SceneSystem>();
        }
    }
}
