namespace LanroTra.Windows {
    using Systems.Windows;
    using UnityEngine;

    public class GetTestWindow : MonoBehaviour {
        /// <summary>
        /// Start runs once, so the key is checked on the first frame only.
        /// </summary>
        private void Start() {
            if (Input.GetKeyDown(KeyCode.F10)) {
                WindowSystem.Instance.Show<WindowsTest>(duration: 0.4f);
            }
        }
    }
}
