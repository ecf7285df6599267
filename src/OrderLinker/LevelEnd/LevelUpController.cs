/*
 * Subscribes to grid size updates in its constructor and unsubscribes in Dispose, so each instance
 * keeps reacting until disposed. On each update it shows the level-up window, except when the new
 * width equals the horizontal maximum.
 */
using System;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.Windows.LevelUp;

namespace LanroTra.OrderLinker.LevelEnd
{
    /// <summary>
    /// Opens the level-up popup when the grid grows. The window reference is fetched from
    /// WindowSystem on first use.
    /// </summary>
    public class LevelUpController : IDisposable
    {
        private LevelUpWindow LevelUpWindow => _levelUpWindow ?? (_levelUpWindow = WindowSystem.Instance.Get<LevelUpWindow>());
        private LevelUpWindow _levelUpWindow;

        public LevelUpController()
        {
            EventManager.RegisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);
        }

        public void Dispose()
        {
            EventManager.UnregisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);
        }

        private void OnGridSizeUpdated(GridSizeUpdatedEvent data)
        {
            // Example: if MaxHorizontal is 7, a new width of 7 shows nothing while 6 opens the
            // window.
            if (GridSettings.MaxHorizontal == data.NewValue.x)
            {
                return;
            }
            
            // Opens through WindowSystem with a 0.4 duration.
            WindowSystem.Instance.Show<LevelUpWindow>(duration: 0.4f);
        }
    }
}
