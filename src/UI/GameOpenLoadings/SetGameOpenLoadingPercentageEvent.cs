/*
 * Event that carries a loading target percentage; Create takes an instance from the base Get and
 * sets the value before returning it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.GameOpenLoadings
{
    public class SetGameOpenLoadingPercentageEvent : CustomEvent
    {
        #region Fields
        public int Percentage { get; private set; }
        #endregion

        #region Event Creator
        public static SetGameOpenLoadingPercentageEvent Create(int percenatge)
        {
            SetGameOpenLoadingPercentageEvent newEvent = Get<SetGameOpenLoadingPercentageEvent>();

            newEvent.Percentage = percenatge;

            return newEvent;
        }
        #endregion

    }
}
