/*
 * Lets the play action run once per enable; repeat clicks do nothing until the object is enabled
 * again.
 */
using UnityEngine;
using LanroTra.Systems.UI;

namespace LanroTra.UI.Level
{
    public class PlayButton : MonoBehaviour
    {
        #region Private Fields
        private bool canEnter;
        #endregion

        #region Unity Events
        private void OnEnable()
        {
            canEnter = true;
        }
        #endregion

        #region Event Listeners
        public void _StartFirstLevel()
        {
            if (!canEnter) return;
            canEnter = false;

            FSM_UiManager.Instance.Play();
        }
        #endregion
    }
}
