/*
 * Holds one pooled grid piece that can be placed, linked and collected. Init takes its type,
 * sprite and interactivity from an ObjectData, and SetGrid attaches it to a GridElement.
 * IsLinkable and MoveToGridPosition both read that cell, so SetGrid must come before them. During
 * linking, the outline and a two-point line show the chain. Collect shrinks the piece, plays
 * particles and returns it to LeanPool, after which OnDespawn clears per-use state so the instance
 * can be spawned again. The pool controller and vibration system are fetched lazily on first use
 * and cached.
 */
using System;
using DG.Tweening;
using EPOOutline;
using LanroTra.Systems.InGamePoolSystem;
using Lean.Pool;
using JetBrains.Annotations;
using UnityEngine;
using LanroTra.OrderLinker.Commons;
using LanroTra.Systems.Vibration;
using Lofelt.NiceVibrations;

namespace LanroTra.OrderLinker.Grids
{
    public class GridObject : MonoBehaviour, IPoolable
    {
        [SerializeField]
        private GridObjectType gridObjectType;
        private bool collected;
        private ObjectData objectData;
        [SerializeField]
        private LineRenderer lineRenderer;

        [SerializeField]
        private SpriteRenderer spriteRenderer;
        [SerializeField]
        private Outlinable outlineRenderer;
        [SerializeField]
        private Collider collider;
        [SerializeField]
        private AnimationCurve scaleEase;
        [SerializeField]
        private float scaleDuration;
        [SerializeField]
        private float scaleAmount;
        [SerializeField]
        private GameObject particle;
        public CanvasGroup fakeShadow;
        public CanvasGroup shadowLinkableObject;

        [Header("Data")]
        [SerializeField]
        private OrderLinkGameSettings settings;
        private GridObjectPoolController _gridObjectPoolController;

        [SerializeField]
        private GridElement grid;

        public GridObjectType GridObjectType => gridObjectType;

        /// <summary>
        /// Looked up from GamePlayPoolSystem on first access and reused afterwards, so the pool
        /// system must exist before the first placement or collect effect plays.
        /// </summary>
        private GridObjectPoolController gridObjectPoolController
        {
            get
            {
                if (_gridObjectPoolController == null)
                {
                    _gridObjectPoolController = GamePlayPoolSystem.Instance.GetPoolManager<GridObjectPoolController>();
                }

                return _gridObjectPoolController;
            }
        }

        private VibrationSystem _VibrationSystem;
        private VibrationSystem VibrationSystem
        {
            get
            {
                if (_VibrationSystem == null)
                {
                    _VibrationSystem = VibrationSystem.Instance;
                }

                return _VibrationSystem;
            }
        }

        /// <summary>
        /// Public callback slot for collection listeners; nothing in this class invokes it.
        /// </summary>
        public Action<GridObject, GridElement> OnCollect;

        public GridElement Grid
        {
            get => grid;
            private set => grid = value;
        }

        /// <summary>
        /// isInteractable sets the collider directly, so it overrides the collider state that
        /// OnSpawn just enabled.
        /// </summary>
        public void Init(ObjectData objectData, bool isInteractable = true)
        {
            this.objectData = objectData;

            //Setting visuals and behaviors for grid object
            gridObjectType = objectData.GridObjectType;
            spriteRenderer.sprite = objectData.Icon;
            SetInteraction(isInteractable);
        }

        public void SetGrid(GridElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Two pieces link only if they are close in world space and their cells differ by at most
        /// one on each axis, which includes diagonals. For example, cells (2,3) and (3,4) link,
        /// while (2,3) and (4,3) do not.
        /// </summary>
        public bool IsLinkable(GridObject gridObject)
        {
            var sqrDistance = (gridObject.transform.position - transform.position).sqrMagnitude;
            // A squared distance below 6 means the centres are less than about 2.45 units apart,
            // which avoids a square root.
            if (sqrDistance < 6)
            {
                // A piece that has no cell, such as one that has just despawned, can never link.
                if (grid == null || gridObject.grid == null)
                {
                    return false;
                }

                if (Mathf.Abs(grid.Coordinates.x - gridObject.grid.Coordinates.x) <= 1 &&
                    Mathf.Abs(grid.Coordinates.y - gridObject.grid.Coordinates.y) <= 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the tween so callers can sequence or await it. The landing effects run only
        /// after the move completes, and the target is read from grid when the call is made.
        /// </summary>
        public Tween MoveToGridPosition(float duration)
        {
            return transform.DOMove(grid.WorldSpacePosition, duration)
                     .OnComplete(() =>
                     {
                         // The punch scale, particle and light haptic together make the landing
                         // feedback.
                         transform.DOPunchScale(Vector3.one * scaleAmount, scaleDuration).SetEase(scaleEase);
                         gridObjectPoolController.PlayPlacingJellyLinkableParticle(grid.WorldSpacePosition);
                         VibrationSystem.TriggerHaptic(HapticPatterns.PresetType.LightImpact);
                     });
        }

        public void ActivateOutline(bool isActive)
        {
            outlineRenderer.enabled = isActive;
        }

        /// <summary>
        /// The outline is turned on only for pieces whose type matches the focused type; every
        /// other piece has its outline turned off.
        /// </summary>
        public void FocusByType(GridObjectType gridObjectType)
        {
            if (this.gridObjectType == gridObjectType)
            {
                ActivateOutline(true);
            }
            else
            {
                ActivateOutline(false);
            }
        }

        public void FocusDisable()
        {
            ActivateOutline(false);
        }

        /// <summary>
        /// Draws a world-space segment from startPos to endPos and also outlines this piece. The
        /// colour is taken from settings on each call.
        /// </summary>
        public void SetLineTarget(Vector3 startPos, Vector3 endPos)
        {
            ActivateOutline(true);
            lineRenderer.useWorldSpace = true;
            lineRenderer.SetPosition(0, startPos);
            lineRenderer.SetPosition(1, endPos);
            lineRenderer.enabled = true;
            lineRenderer.material.color = settings.LineColor;
        }

        public void HideLine()
        {
            lineRenderer.enabled = false;
        }

        /// <summary>
        /// Shrinks the piece to zero over scaleDuration / 1.2, so a scaleDuration of 0.6 gives a
        /// 0.5 second shrink. The delay argument is only passed on to the travelling particle and
        /// does not postpone the shrink.
        /// </summary>
        public Tween Collect(float delay)
        {
            return transform.DOScale(0, scaleDuration / 1.2f).OnStart(() =>
            {
                particle.transform.position = transform.position;
                particle.SetActive(true);
                gridObjectPoolController.PlayMoveToCollectParticle(transform.position, delay, objectData);
            }).OnComplete(() =>
            {
                particle.SetActive(false);
                // Despawning runs on completion, so the piece stays in the scene until the shrink
                // finishes.
                Despawn();
            });
        }

        public void Despawn()
        {
            // The collider is turned off before the object goes back to the pool so a pooled
            // instance cannot be hit; OnSpawn turns it back on.
            collider.enabled = false;
            LeanPool.Despawn(gameObject);
        }

        public void OnSpawn()
        {
            collider.enabled = true;
        }

        /// <summary>
        /// Resets per-use state for the next spawn. Without the scale reset, a reused piece would
        /// keep the zero scale left by Collect.
        /// </summary>
        public void OnDespawn()
        {
            outlineRenderer.enabled = false;
            collected = false;
            particle.SetActive(false);
            grid = null;
            objectData = null;
            transform.localScale = Vector3.one;
            if (spriteRenderer != null)
            {
                spriteRenderer.color = Color.white;
            }
        }

        public void SetInteraction(bool isInteractable)
        {
            collider.enabled = isInteractable;
        }
        
    }
}
