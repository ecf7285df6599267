/*
 * A window that also reacts to a tap on its background.
 */
using LanroTra.Systems.Windows;

namespace LanroTra.Systems.PopUp
{
    public interface IPopUp : IWindow
    {
        public void OnBackgroundTap();
    }
}
