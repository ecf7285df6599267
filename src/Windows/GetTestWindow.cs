namespace LanroTra.Windows {
    using Systems.Windows;
    using UnityEngine;

    public class GetTestWindow : MonoBehaviour {
        /// <summary>
        /// The key is checked every frame, so F10 opens the test window whenever it is pressed.
        /// </summary>
        private void Update() {
            if (Input.GetKeyDown(KeyCode.F10)) {
                WindowSystem.Instance.Show<WindowsTest>(duration: 0.4f);
            }
        }
    }
}
