using System;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Systems.PopupSystem;
using LanroTra.UI.Systems.PopupSystem.Windows.LevelUp;
using LanroTra.UI.Windows.LevelUp;

namespace LanroTra.OrderLinker.LevelEnd
{
    /// <summary>
    /// Opens the level-up popup when the grid grows. The window reference is fetched from
    /// PopupManager on first use.
    /// </summary>
    public class LevelUpController : IDisposable
    {
        private LevelUpWindow LevelUpWindow => _levelUpWindow ?? (_levelUpWindow = PopupManager.GetWindow<LevelUpWindow>());
        private LevelUpWindow _levelUpWindow;

        public void Dispose()
        {
            EventManager.Unregister<GridSizeUpdatedEvent>(OnGridSizeUpdated);
        }

        private void OnGridSizeUpdated(GridSizeUpdatedEvent data)
        {
            // No popup opens when the new width equals GridSettings.MaxHorizontal.
            if (GridSettings.MaxHorizontal == data.NewValue.x)
            {
                return;
            }
            
            PopupManager.Open<LevelUpWindow, LevelUpPopupData>(data);
        }
    }
}
