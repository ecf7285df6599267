using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    /// <summary>
    /// Sets IsInteractable either on every cell of the grid or only on the listed positions.
    /// </summary>
    public class ChangeGridInteractionCommand : Base.IOnboardingCommand
    {
        private List<Vector2Int> _cellPositions;
        private bool _applyForAllCells;
        private bool _isInteractable;

        private GridManager _gridManager;
        private GridManager GridManager => _gridManager ??= GameObject.FindObjectOfType<GridManager>();

        public async UniTask Execute()
        {
            if (_applyForAllCells)
            {
                foreach (var cells in GridManager.Cells)
                {
                    foreach (var cell in cells)
                    {
                        cell.IsInteractable = _isInteractable;
                    }
                }
            }
            else
            {
                // Positions must lie inside the grid. Cells is indexed as [x][y], and an
                // out-of-range position throws.
                foreach (var cell in _cellPositions)
                {
                    GridManager.Cells[cell.x][cell.y].IsInteractable = _isInteractable;
                }
            }
        }
    }
}
