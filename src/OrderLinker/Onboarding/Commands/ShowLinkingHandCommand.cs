/*
 * Plays a tutorial hand that traces a linking path across grid cells and tracks the player's
 * progress along it. Execute first builds the path coordinates for the move type, then hooks
 * collect events on grid objects in those cells and the order-complete event, then loads the hand
 * and plays it over the cells' screen positions. Collections on path cells raise _linkDoneCount,
 * and when it reaches the path length the animation is cancelled and the handlers are removed.
 * Outside the resume branch, Execute then waits for the order-complete flag before destroying the
 * hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Onboarding;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    /// <summary>
    /// Triggers tutorial to show user how the game works
    /// </summary>
    public class ShowLinkingHandCommand : Base.IOnboardingCommand
    {
        private GridManager _gridManager;
        private TutorialHandMoveType _moveType;
        private Vector2Int _startCell;
        private Vector2Int _endCell;
        private List<Vector2Int> _sequenceCellCoordinates;
        /// <summary>
        /// Its token goes to the hand animation and is cancelled once every path cell has been
        /// collected.
        /// </summary>
        private CancellationTokenSource _handMoveCts;
        /// <summary>
        /// Not reset by Execute, so a later Execute on the same instance resumes from the count
        /// reached earlier.
        /// </summary>
        private int _linkDoneCount;
        private bool _linkDone;
        private GridObjectType _objectType;

        private GridManager GridManager =>
            _gridManager ??= GameObject.FindObjectOfType<GridManager>();
        private List<GridObject> _registeredGridObjects;

        public async UniTask Execute()
        {
            // Fresh lists and token source on each run, while _linkDoneCount and _linkDone keep
            // their values.
            _registeredGridObjects = new List<GridObject>();
            _sequenceCellCoordinates = new List<Vector2Int>();
            _handMoveCts = new CancellationTokenSource();
            if (_moveType == TutorialHandMoveType.SequenceBetweenStartEnd)
                CreateSequenceBetweenStartEnd();
            else
                CreateSequence();
            // Events are hooked after the sequence is built, so the Sequence and
            // SequenceBetweenStartEnd types hook their path cells.
            RegisterEvents();

            var handInstance = await AddressablesManager.LoadFromAddress<GameObject>("Prefabs/Onboarding/TutorialHand", Vector3.zero);
            var view = handInstance.GetComponentInChildren<TutorialHandView>();

            var screenPositions = new List<Vector2>();

            // Resume branch: it skips path points already linked and returns without waiting or
            // destroying the hand. For example, a path of 4 points with _linkDoneCount 1 plays
            // points 1 to 3.
            if (_linkDoneCount >= 1 && _moveType == TutorialHandMoveType.SequenceBetweenStartEnd)
            {
                var pathPoints = CreatePathPointsOnScreen();
                for (var i = _linkDoneCount; i < pathPoints.Count; i++)
                    screenPositions.Add(pathPoints[i]);
                
                view.PlayLinking(screenPositions, _handMoveCts.Token);
                
                return;
            }

            switch (_moveType)
            {
                // Single, StartToEnd and BetweenCells leave screenPositions empty, so PlayLinking
                // receives no points.
                case TutorialHandMoveType.Single:
                    break;
                case TutorialHandMoveType.StartToEnd:
                    break;
                case TutorialHandMoveType.StartToEndObstacle:
                    // The end cell is replaced before lookup, and the indexer throws if either
                    // coordinate is missing from GridElements. Events were registered earlier with
                    // the previous _endCell.
                    _endCell = new Vector2Int(0,-1);
                    var startCell = GridManager.GridElements[_startCell];
                    var endCell = GridManager.GridElements[_endCell];
                    var camera = Camera.main;
                    screenPositions.Add(camera.WorldToScreenPoint(startCell.transform.position));
                    screenPositions.Add(camera.WorldToScreenPoint(endCell.transform.position));            
                    break;
                case TutorialHandMoveType.Sequence:
                    screenPositions = CreatePathPointsOnScreen();
                    break;
                case TutorialHandMoveType.SequenceBetweenStartEnd:
                    screenPositions = CreatePathPointsOnScreen();
                    break;
                case TutorialHandMoveType.BetweenCells:
                    break;
            }

            view.PlayLinking(screenPositions, _handMoveCts.Token);
            
            // Only OnOrderCompleted sets this flag, so the hand stays until an OrderCompleteEvent
            // arrives.
            await UniTask.WaitUntil(() => _linkDone);
            GameObject.Destroy(handInstance);
        }
        
        private void RegisterEvents()
        {
            // Cells without a grid object are skipped, and each hooked object is remembered so
            // UnregisterEvents detaches exactly those.
            foreach (var cell in GetCells())
            {
                if(!cell.TryGetGridObject(out var gridObject))
                    continue;

                gridObject.OnCollect += OnGridObjectCollected;
                _registeredGridObjects.Add(gridObject);
            }
            
            EventManager.RegisterHandler<OrderCompleteEvent>(OnOrderCompleted);
        }

        private void UnregisterEvents()
        {
            foreach (var gridObject in _registeredGridObjects)
            {
                gridObject.OnCollect -= OnGridObjectCollected;
            }

            EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleted);
        }

        private void OnOrderCompleted(OrderCompleteEvent obj)
        {
            _linkDone = true;
        }
        
        private void OnGridObjectCollected(GridObject gridObject, GridElement gridElement)
        {
            // Collections outside the path do not count, but every collection still reaches the
            // check below.
            if (_sequenceCellCoordinates.Contains(gridElement.Coordinates))
                _linkDoneCount++;

            // When the count equals the path length, for example 3 of 3, the hand is stopped and
            // all handlers, including the order-complete one, are removed.
            if (_linkDoneCount == _sequenceCellCoordinates.Count)
            {
                _handMoveCts.Cancel();
                UnregisterEvents();
            }
        }

        private List<Vector2> CreatePathPointsOnScreen()
        {
            var camera = Camera.main;
            // Projects each cell from GetCells through Camera.main and drops the depth, keeping
            // GetCells' order.
            return new List<Vector2>(GetCells().Select(cell =>
                (Vector2)camera.WorldToScreenPoint(cell.transform.position)));
        }

        private void CreateSequence()
        {
            if (_sequenceCellCoordinates.Count > 0)
            {
                switch (_objectType)
                {
                    case GridObjectType.Donut:
                        foreach (var cell in GridManager.RegisteredGridObjects)
                        {
                            // Entries with no grid element, or whose element is already occupied,
                            // are skipped.
                            if(cell.Grid == null || cell.Grid.HasGridObject)
                                continue;
                            _sequenceCellCoordinates.Add(cell.Grid.Coordinates);
                        }
                        break;
                    case GridObjectType.DonutHole:
                        foreach (var cell in _gridManager.RegisteredObstacles) 
                        {
                            if(cell.Grid == null || cell.Grid.HasGridObject)
                                continue;
                            _sequenceCellCoordinates.Add(cell.Grid.Coordinates);
                        }
                        break;
                }
            }
            else
            {
                var gridElements = GridManager.GridElements.Values;
                // With no existing coordinates, the path is every empty cell on the grid, in the
                // dictionary's enumeration order.
                _sequenceCellCoordinates.AddRange(from cell in gridElements where !cell.HasGridObject select cell.Coordinates);
            }
        }

        private void CreateSequenceBetweenStartEnd()
        {
            foreach (var cell in GridManager.GridElements.Values)
            {
                // Keeps empty cells in the start cell's column whose y lies from _endCell.y up to
                // _startCell.y inclusive. For start (2,5) and end (2,1), the empty cells among
                // (2,1) to (2,5) are added in enumeration order.
                if (cell.Coordinates.x == _startCell.x
                    && cell.Coordinates.y <= _startCell.y
                    && cell.Coordinates.y >= _endCell.y
                    && !cell.HasGridObject)
                    _sequenceCellCoordinates.Add(cell.Coordinates);
            }
        }
        
        /// <summary>
        /// Holds the start cell first when it exists, plus the end cell for the two StartToEnd
        /// types. The sequence types discard these and use the path coordinates instead, looked up
        /// with the indexer.
        /// </summary>
        private List<GridElement> GetCells()
        {
            var gridElements = new List<GridElement>();
            if(GridManager.GridElements.TryGetValue(_startCell, out var cellA))
                gridElements.Add(cellA);

            if(_moveType == TutorialHandMoveType.StartToEnd
               || _moveType == TutorialHandMoveType.StartToEndObstacle) 
                if(GridManager.GridElements.TryGetValue(_endCell, out var cellB))
                    gridElements.Add(cellB);
            
            if(_moveType == TutorialHandMoveType.Sequence)
            {
                gridElements = new List<GridElement>();
                foreach (var coord in _sequenceCellCoordinates)
                    gridElements.Add(GridManager.GridElements[coord]);
            }
            
            if(_moveType == TutorialHandMoveType.SequenceBetweenStartEnd)
            {
                gridElements = new List<GridElement>();
                foreach (var coord in _sequenceCellCoordinates)
                    gridElements.Add(GridManager.GridElements[coord]);
            }
            
            return gridElements;
        }
    }
}
