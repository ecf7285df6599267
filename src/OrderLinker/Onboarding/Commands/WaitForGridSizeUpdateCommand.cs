/*
 * Onboarding step that waits for grid size changes: Execute subscribes to GridSizeUpdatedEvent,
 * returns once the sixth one has arrived, then unsubscribes.
 */
using System;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class WaitForGridSizeUpdateCommand : IOnboardingCommand
    {
        /// <summary>
        /// Events still needed; each update takes one off, and reaching zero sets _updateDone, e.g.
        /// 6, 5, 4, 3, 2, 1, then 0 on the sixth event.
        /// </summary>
        private int _updateCount = 6;
        private bool _updateDone;
        private Action _onCompleteCallback;
        
        public async UniTask Execute()
        {
            EventManager.RegisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);
            await UniTask.WaitUntil(() => _updateDone);
            EventManager.UnregisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);
        }

        private void OnGridSizeUpdated(GridSizeUpdatedEvent data)
        {
            _updateCount--;
            if (_updateCount <= 0)
                _updateDone = true;
        }
    }
}
