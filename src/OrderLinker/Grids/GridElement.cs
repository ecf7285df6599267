using DG.Tweening;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.InGamePoolSystem;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [SelectionBase]
    public class GridElement : MonoBehaviour
    {
        private GridManager _gridManager;
        [SerializeField] private Vector2Int gridPos;
        [SerializeField] private Transform gridObjectPoint;
        [SerializeField] private GridObject gridObject;

        private OrderSystem _OrderSystem;
        private Tween glowLinkableTween;
        
        private GridObjectType _fixedFillObjectType;
        private bool _isFixedFill;
        
        private GridObjectPoolController _gridObjectPoolController;
        
        #region init

        private GridManager gridManager => GridManager.Instance;

        public Vector2Int Coordinates => gridPos;
        public Vector3 WorldSpacePosition => gridObjectPoint.position;

        public bool HasGridObject => gridObject != null;
        public GridObject GridObject => gridObject;

        public bool IsInteractable
        {
            set
            {
                if (HasGridObject)
                    gridObject.SetInteraction(value);
            }
        }

        private OrderSystem OrderSystem
        {
            get { return OrderSystem.Instance; }
        }

        private GridObjectPoolController gridObjectPoolController
        {
            get
            {
                if (_gridObjectPoolController == null)
                    _gridObjectPoolController = GamePlayPoolSystem.Instance.GetPoolManager<GridObjectPoolController>();
                return _gridObjectPoolController;
            }
        }

        #endregion

        public void Init(int x, int y)
        {
            gridPos = new Vector2Int(x, y);
        }

        public void SetEmpty()
        {
            gridObject = null;
        }
        public void SetGridObject(GridObject gridObject)
        {
            this.gridObject = gridObject;
            gridObject.SetGrid(this);
        }
        
        public bool TryGetGridObject(out GridObject gridObject)
        {
            gridObject = this.gridObject;
            return HasGridObject;
        }
        
        public void GlowForLinkable()
        {
            glowLinkableTween?.Kill(false);
            glowLinkableTween = DOVirtual.Float(0.6f, 0.3f, 0.2f, (value) =>
                {
                    if (gridObject)
                    {
                        gridObject.fakeShadow.alpha = value * 0.3f;
                        gridObject.shadowLinkableObject.alpha = 1 - value;
                    }
                })
                .SetId(this)
                .SetLoops(10, LoopType.Yoyo)
                .SetLink(gameObject);
        }
        
        public void StopGlowForLinkable()
        {
            glowLinkableTween?.Kill(false);
            glowLinkableTween = DOVirtual.Float(gridObject ? 1 - gridObject.shadowLinkableObject.alpha : 0, 0, 0.2f, (value) =>
            {
                if (gridObject)
                {
                    gridObject.fakeShadow.alpha = value * 0.3f;
                    gridObject.shadowLinkableObject.alpha = 1 - value;
                }
            }).SetId(this).SetLink(gameObject);
        }

        public void DeleteGridObject()
        {
            Destroy(gridObject.gameObject);
            gridObject = null;
        }
        
        public GridObject CreateGridObject()
        {
            GridObjectType selectedType = _isFixedFill ? _fixedFillObjectType : OrderSystem.GetRandomObjectData().GridObjectType;

            return CreateGridObject(WorldSpacePosition, selectedType);
        }
        
        public GridObject CreateGridObject(Vector3 position)
        {
            GridObjectType selectedType = _isFixedFill ? _fixedFillObjectType : OrderSystem.GetRandomObjectData().GridObjectType;

            return CreateGridObject(position, selectedType);
        }

        public GridObject CreateGridObject(GridObjectType gridObjectType)
        {
            return CreateGridObject(WorldSpacePosition, gridObjectType);
        }

        public GridObject CreateGridObject(Vector3 position, GridObjectType gridObjectType)
        {
            GridObject gridObject = gridObjectPoolController.GetGridObject(position);
            gridObject.Init(OrderSystem.GetObjectDataByType(gridObjectType));
            SetGridObject(gridObject);
            return gridObject;
        }
        
        private void OnDrawGizmos()
        {
#if UNITY_EDITOR
            if (!Application.isPlaying)
            {
                gameObject.name = "GridElement_" + gridPos.x + "_" + gridPos.y;
            }
#endif
        }
        
        public void SetAsFixedFill(bool fixedFill, GridObjectType gridObjectType)
        {
            _isFixedFill = fixedFill;
            _fixedFillObjectType = gridObjectType;
        }
    }
}
