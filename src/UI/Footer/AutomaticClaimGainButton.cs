using UnityEngine;

namespace LanroTra.UI.Footer
{
    /// <summary>
    /// Keeps whether gains are claimed automatically and whether its timer has started; nothing in
    /// the game claims gains yet.
    /// </summary>
    public class AutomaticClaimGainButton : MonoBehaviour
    {
        private bool _isAutomaticClaimGainOn;

        public bool IsAlreadyStarted { get; private set; }

        public void SetAutomaticClaimGainStatus(bool isOn)
        {
            _isAutomaticClaimGainOn = isOn;
        }

        public void StartTimer()
        {
            IsAlreadyStarted = true;
        }
    }
}
