using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LanroTra.OrderLinker.Cameras;
using LanroTra.OrderLinker.Commons;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.OrderLinker.Inputs;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Synthesize;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    /// <summary>
    /// Builds the board once its level has loaded, links same-type neighbours under the finger,
    /// collects chains of at least MIN_LINK_COUNT and drops pieces into the emptied cells.
    /// </summary>
    public class GridManager : BaseSystem<GridManager>
    {
        [SerializeField] private GridElement cellPrefab;
        [SerializeField] private OrderLinkGameSettings settings;
        [SerializeField] private GridCameraHandler cameraHandler;

        private readonly GridSerializedDictionary gridElements = new GridSerializedDictionary();
        private readonly List<GridObject> linkedGridObjects = new List<GridObject>();
        private readonly List<GridElement> glowingGridElements = new List<GridElement>();
        private BoardObjects currentBoardObjects;
        private Vector2Int gridSize;
        private bool isGridCreatedOnce;
        private bool isCollecting;
        private bool isGrowthPending;

        public GridSerializedDictionary GridElements => gridElements;

        public IEnumerable<GridObject> RegisteredGridObjects =>
            gridElements.Values.Where(x => x.HasGridObject).Select(x => x.GridObject);

        /// <summary>
        /// This game has no obstacles.
        /// </summary>
        public IEnumerable<GridObject> RegisteredObstacles => Enumerable.Empty<GridObject>();

        public Vector3 BottomRight => gridElements.Get(gridSize.x - 1, 0).WorldSpacePosition +
                                      new Vector3(SynthesizeGridUtil.ElementHeightNew / 2f, -SynthesizeGridUtil.ElementHeightNew / 2f, 0f);

        #region Initialize&DeInitialize

        public override void Initialize()
        {
            EventManager.RegisterHandler<GridInputEvent>(OnGridInput);
            EventManager.RegisterHandler<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        public override void DeInitialize()
        {
            EventManager.UnregisterHandler<GridInputEvent>(OnGridInput);
            EventManager.UnregisterHandler<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        #endregion

        #region Board

        /// <summary>
        /// Runs after OrderSystem's own handler has filled the piece pool, which the fill draws from.
        /// </summary>
        private void OnLevelLoaded(LevelLoadedEvent e)
        {
            CreateGrids();

            if (!isGridCreatedOnce)
            {
                isGridCreatedOnce = true;
                GridManagerInitializedEvent.Create();
            }
        }

        /// <summary>
        /// The size is read from the board entry's coordinates. The level's fixed layout fills the
        /// cells when it has one for this player level; otherwise each cell takes a random piece.
        /// </summary>
        public void CreateGrids()
        {
            currentBoardObjects = OrderSystem.Instance.GetBoardObjects();
            gridSize = new Vector2Int(currentBoardObjects.objects.Keys.Max(x => x.x) + 1,
                currentBoardObjects.objects.Keys.Max(x => x.y) + 1);

            float cellSize = SynthesizeGridUtil.ElementHeightNew;
            bool isForceBoardObjectsAvailable = ((LevelData)LevelSystem.Instance.CurrentLevel).GridObjectsData
                .IsForceBoardObjectsAvailable(OrderSystem.Instance.Level);

            for (int x = 0; x < gridSize.x; x++)
            {
                for (int y = 0; y < gridSize.y; y++)
                {
                    GridElement gridElement = Instantiate(cellPrefab, transform);
                    gridElement.Init(x, y);
                    gridElement.transform.localPosition = new Vector3((x - (gridSize.x - 1) / 2f) * cellSize, y * cellSize, 0f);
                    gridElements.Add(x, y, gridElement);

                    if (isForceBoardObjectsAvailable)
                        gridElement.CreateGridObject(currentBoardObjects.objects.Get(x, y));
                    else
                        gridElement.CreateGridObject();
                }
            }

            cameraHandler.SetCornerPositionsByGridSize(gridSize);
            GridSizeInitializedEvent.Create(OrderSystem.Instance.IsLastGridLevelReached);
        }

        public void Reset()
        {
            foreach (GridElement gridElement in gridElements.Values)
            {
                if (gridElement.TryGetGridObject(out GridObject gridObject))
                {
                    gridObject.transform.DOKill();
                    gridObject.Despawn();
                }

                Destroy(gridElement.gameObject);
            }

            gridElements.Clear();
        }

        /// <summary>
        /// Experience rises while a chain is being collected, so the bigger board is built only
        /// after that collect has emptied and refilled its cells.
        /// </summary>
        private void OnExperienceIncreased(ExperienceIncreasedEvent e)
        {
            if (isCollecting)
            {
                isGrowthPending = true;
                return;
            }

            UpdateGridSize();
        }

        private void UpdateGridSize()
        {
            if (OrderSystem.Instance.GetBoardObjects() == currentBoardObjects)
                return;

            Reset();
            CreateGrids();
            GridSizeUpdatedEvent.Create(gridSize);
        }

        public void SetGridElementType(Vector2Int coordinates, GridObjectType gridObjectType, bool isFixed)
        {
            GridElement gridElement = gridElements.Get(coordinates);
            gridElement.SetAsFixedFill(isFixed, gridObjectType);

            if (gridElement.TryGetGridObject(out GridObject gridObject))
            {
                gridObject.Despawn();
                gridElement.SetEmpty();
            }

            gridElement.CreateGridObject(gridObjectType);
        }

        public UniTask FillAllCellsWithFixedGridObject(GridObjectType gridObjectType)
        {
            foreach (Vector2Int coordinates in gridElements.Keys.ToList())
            {
                SetGridElementType(coordinates, gridObjectType, true);
            }

            return UniTask.CompletedTask;
        }

        #endregion

        #region Link

        private void OnGridInput(GridInputEvent e)
        {
            switch (e.inputType)
            {
                case InputType.Down:
                    StartLink(e.gridObject);
                    break;
                case InputType.Executing:
                    ExecuteLink(e.gridObject);
                    break;
                case InputType.Up:
                    EndLink();
                    break;
            }
        }

        /// <summary>
        /// A piece that is being collected keeps its collider until it despawns, but its cell no
        /// longer holds it.
        /// </summary>
        private bool IsOnBoard(GridObject gridObject)
        {
            return gridObject != null && gridObject.Grid != null && gridObject.Grid.GridObject == gridObject;
        }

        private void StartLink(GridObject gridObject)
        {
            if (!IsOnBoard(gridObject))
                return;

            linkedGridObjects.Clear();
            linkedGridObjects.Add(gridObject);

            foreach (GridObject registeredGridObject in RegisteredGridObjects)
            {
                registeredGridObject.FocusByType(gridObject.GridObjectType);
            }

            UpdateLinkableGlows();
        }

        /// <summary>
        /// Moving back onto the piece before the last drops the last one; any other piece joins
        /// when it has the chain's type and is linkable to the last one.
        /// </summary>
        private void ExecuteLink(GridObject gridObject)
        {
            if (linkedGridObjects.Count == 0 || !IsOnBoard(gridObject))
                return;

            GridObject lastGridObject = linkedGridObjects[^1];
            if (gridObject == lastGridObject)
                return;

            if (linkedGridObjects.Count > 1 && gridObject == linkedGridObjects[^2])
            {
                linkedGridObjects[^2].HideLine();
                linkedGridObjects.RemoveAt(linkedGridObjects.Count - 1);
            }
            else if (IsLinkableToChain(linkedGridObjects, gridObject))
            {
                lastGridObject.SetLineTarget(lastGridObject.transform.position, gridObject.transform.position);
                linkedGridObjects.Add(gridObject);
            }
            else
            {
                return;
            }

            UpdateLinkableGlows();
        }

        /// <summary>
        /// A piece joins a chain when it has the type of the chain's last piece, is not in it yet
        /// and is linkable to that last piece.
        /// </summary>
        private static bool IsLinkableToChain(List<GridObject> chain, GridObject gridObject)
        {
            GridObject lastGridObject = chain[^1];
            return gridObject.GridObjectType == lastGridObject.GridObjectType &&
                   !chain.Contains(gridObject) &&
                   lastGridObject.IsLinkable(gridObject);
        }

        private void UpdateLinkableGlows()
        {
            StopLinkableGlows();

            foreach (GridObject gridObject in RegisteredGridObjects)
            {
                if (IsLinkableToChain(linkedGridObjects, gridObject))
                {
                    gridObject.Grid.GlowForLinkable();
                    glowingGridElements.Add(gridObject.Grid);
                }
            }
        }

        private void StopLinkableGlows()
        {
            foreach (GridElement gridElement in glowingGridElements)
            {
                gridElement.StopGlowForLinkable();
            }

            glowingGridElements.Clear();
        }

        /// <summary>
        /// Glows stop before any cell is emptied, because StopGlowForLinkable reads the cell's piece.
        /// </summary>
        private void EndLink()
        {
            StopLinkableGlows();

            foreach (GridObject gridObject in RegisteredGridObjects)
            {
                gridObject.FocusDisable();
                gridObject.HideLine();
            }

            if (linkedGridObjects.Count >= settings.MIN_LINK_COUNT)
            {
                CollectLinkedGridObjects();
            }

            linkedGridObjects.Clear();
        }

        #endregion

        #region Collect

        private void CollectLinkedGridObjects()
        {
            isCollecting = true;

            for (int i = 0; i < linkedGridObjects.Count; i++)
            {
                GridObject gridObject = linkedGridObjects[i];
                GridElement gridElement = gridObject.Grid;
                float delay = i * settings.eachGridObjectDestroyDelay;

                gridObject.OnCollect?.Invoke(gridObject, gridElement);
                GridObjectCollectEvent.Create(gridObject.GridObjectType, gridObject,
                    OrderSystem.Instance.GetObjectDataByType(gridObject.GridObjectType), gridElement.WorldSpacePosition, delay);
                // A piece still dropping stops where it is, so its landing cannot follow the collect.
                gridObject.transform.DOKill();
                gridObject.Collect(delay).SetDelay(delay);
                gridElement.SetEmpty();
            }

            FillEmptyGridElements();
            isCollecting = false;

            if (isGrowthPending)
            {
                isGrowthPending = false;
                UpdateGridSize();
            }
        }

        /// <summary>
        /// Per column from the bottom up: a piece with k empty cells below it moves down k, and the k
        /// top cells get new pieces that start k cells above the board's top.
        /// </summary>
        private void FillEmptyGridElements()
        {
            float cellSize = SynthesizeGridUtil.ElementHeightNew;

            for (int x = 0; x < gridSize.x; x++)
            {
                int emptyCount = 0;
                for (int y = 0; y < gridSize.y; y++)
                {
                    GridElement gridElement = gridElements.Get(x, y);
                    if (!gridElement.TryGetGridObject(out GridObject gridObject))
                    {
                        emptyCount++;
                        continue;
                    }

                    if (emptyCount == 0)
                        continue;

                    gridElements.Get(x, y - emptyCount).SetGridObject(gridObject);
                    gridElement.SetEmpty();
                    MoveToGridPosition(gridObject);
                }

                for (int y = gridSize.y - emptyCount; y < gridSize.y; y++)
                {
                    GridElement gridElement = gridElements.Get(x, y);
                    MoveToGridPosition(gridElement.CreateGridObject(gridElement.WorldSpacePosition + Vector3.up * emptyCount * cellSize));
                }
            }
        }

        /// <summary>
        /// No OnComplete is added here: it would replace the piece's own landing bounce.
        /// </summary>
        private void MoveToGridPosition(GridObject gridObject)
        {
            gridObject.MoveToGridPosition(settings.moveDownDuration)
                .SetEase(settings.moveDownEase, settings.moveDownEaseOvershoot);
        }

        #endregion

        #region Autoplay

        /// <summary>
        /// From each piece, walks greedily to a not yet used linkable piece of its type. The longest
        /// walk is returned in link order when it reaches MIN_LINK_COUNT; otherwise the list is empty.
        /// </summary>
        public List<GridObject> GetOrderCompleteMoveList()
        {
            List<GridObject> gridObjects = RegisteredGridObjects.ToList();
            List<GridObject> longestMoveList = new List<GridObject>();

            foreach (GridObject startGridObject in gridObjects)
            {
                List<GridObject> moveList = new List<GridObject> { startGridObject };
                GridObject nextGridObject;
                do
                {
                    nextGridObject = gridObjects.FirstOrDefault(x => IsLinkableToChain(moveList, x));
                    if (nextGridObject != null)
                        moveList.Add(nextGridObject);
                } while (nextGridObject != null);

                if (moveList.Count > longestMoveList.Count)
                    longestMoveList = moveList;
            }

            return longestMoveList.Count >= settings.MIN_LINK_COUNT ? longestMoveList : new List<GridObject>();
        }

        public bool IsOrderCompletePossible()
        {
            return GetOrderCompleteMoveList().Count > 0;
        }

        #endregion
    }
}
