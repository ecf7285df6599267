/*
 * Sets the IsInteractable flag on grid cells as one onboarding step, either on every element of
 * the grid manager's GridElements or only on a given list of positions. The grid manager is looked
 * up by type on first use and then cached, so the command can be constructed before any grid
 * exists.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class ChangeGridInteractionCommand : Base.IOnboardingCommand
    {
        private List<Vector2Int> _cellPositions;
        private bool _applyForAllCells;
        private bool _isInteractable;

        private GridManager _gridManager;
        private GridManager GridManager => _gridManager ??= GameObject.FindObjectOfType<GridManager>();

        public ChangeGridInteractionCommand(bool isInteractable, bool applyForAllCells = true, bool unused = false)
        {
            _isInteractable = isInteractable;
            _applyForAllCells = applyForAllCells;
        }

        public ChangeGridInteractionCommand(List<Vector2Int> cells, bool isInteractable, bool applyForAllCells)
        {
            _cellPositions = cells;
            _isInteractable = isInteractable;
            _applyForAllCells = applyForAllCells;
        }

        public async UniTask Execute()
        {
            // applyForAllCells takes priority over any position list; the list is read only when
            // the flag is false, so an empty list then changes no cell.
            if (_applyForAllCells)
            {
                foreach (var cell in GridManager.GridElements.Values)
                {
                    cell.IsInteractable = _isInteractable;
                }
            }
            else
            {
                // Positions must lie inside the grid; a position not on the board throws.
                foreach (var cell in _cellPositions)
                {
                    GridManager.GridElements[cell].IsInteractable = _isInteractable;
                }
            }
        }
    }
}
