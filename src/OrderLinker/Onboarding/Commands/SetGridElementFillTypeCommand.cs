/*
 * Fills grid cells with object types during onboarding: either every cell with one fixed type, or
 * a given map of coordinates to types. The two static factories choose which path Execute takes.
 * The grid manager is looked up in the scene on first use and cached.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class SetGridElementFillTypeCommand : Base.IOnboardingCommand
    {
        private Dictionary<Vector2Int, GridObjectType> _gridFillCollection;
        private GridManager _gridManager;
        private GridObjectType _allCellsFixedType;
        private bool _setAllCells;
        private bool _isCellsFixed;

        /// <summary>
        /// Found with FindObjectOfType on first access and then kept, so later reads skip the scene
        /// search.
        /// </summary>
        private GridManager GridManager =>
            _gridManager ??= Object.FindObjectOfType<GridManager>();

        public static SetGridElementFillTypeCommand SetForCollectionOfCells(Dictionary<Vector2Int, GridObjectType> gridFillCollection, bool isCellsFixed)
        {
            return new SetGridElementFillTypeCommand()
            {
                _gridFillCollection = gridFillCollection,
                _isCellsFixed = isCellsFixed
            };
        }

        public static SetGridElementFillTypeCommand SetForAllCells(bool allCellsFixed, GridObjectType objectType = GridObjectType.Donut)
        {
            return new SetGridElementFillTypeCommand()
            {
                _setAllCells = true,
                _allCellsFixedType = objectType,
                _isCellsFixed = allCellsFixed
            };
        }

        public async UniTask Execute()
        {
            // The all-cells path awaits the manager's fill and returns, so _gridFillCollection is
            // never read and may be null here.
            if (_setAllCells)
            {
                await GridManager.FillAllCellsWithFixedGridObject(_allCellsFixedType);
                return;
            }
            
            foreach (var cell in _gridFillCollection)
            {
                var coordinate = cell.Key;
                var objectType = cell.Value;
                // Each entry is applied synchronously with the same fixed flag, and nothing is
                // awaited per cell.
                GridManager.SetGridElementType(coordinate, objectType,_isCellsFixed);
            }
        }
    }
}
