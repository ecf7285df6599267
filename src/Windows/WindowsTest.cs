/*
 * Window whose appear and disappear coroutines finish on their first step, yielding no frames or
 * values.
 */
namespace LanroTra.Windows {
    using System.Collections;
    using Systems.Windows;
    using DG.Tweening;
    using UnityEngine;

    public class WindowsTest : BaseWindow {
        protected override IEnumerator AppearProgress() {
            yield break;
        }

        protected override IEnumerator DisappearProgress() {
            yield break;
        }
    }
}
