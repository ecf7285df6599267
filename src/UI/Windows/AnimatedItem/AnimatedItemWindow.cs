/*
 * Plays the flight of collected items across the main UI canvas. While enabled it handles
 * grid-collect events, projected to the screen through the main camera, and AnimateItemEvents,
 * projected through the UI canvas camera. Both paths reach AnimateItem. AnimateItem takes a pooled
 * view, sends an IncreaseFollowersData event, then chains a looping gather, an overshoot, a swing
 * and a final jump to the target's screen point, all timed from GameSettingProvider. After landing
 * it punches the target rect's scale and returns the view to the pool.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Lean.Pool;
using LanroTra.OrderLinker.Grids;
using LanroTra.Systems.GameSettingSystem;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Windows.AnimatedItem.Events;

namespace LanroTra.UI.Windows.AnimatedItem
{
    public class AnimatedItemWindow : MonoBehaviour
    {
        [SerializeField] private RectTransform contentRect;
        
        private Camera _uiCamera;
        private Camera _mainCamera;
        private AnimatedItemViewPoolController _poolController;

        /// <summary>
        /// Each lazy lookup caches its first result; ??= tests plain C# null, so a destroyed cached
        /// component is not fetched again.
        /// </summary>
        private AnimatedItemViewPoolController PoolController => _poolController ??= GetComponent<AnimatedItemViewPoolController>();

        private Systems.Windows.MainUIWindows.StaticMainCanvas _staticMainCanvas;
        private Systems.Windows.MainUIWindows.StaticMainCanvas StaticMainCanvas => _staticMainCanvas ??= GetComponentInParent<Systems.Windows.MainUIWindows.StaticMainCanvas>();
        /// <summary>
        /// The UI camera is the worldCamera of the Canvas on the parent StaticMainCanvas; origins
        /// and targets on that canvas reach screen space through it.
        /// </summary>
        private Camera UICamera => _uiCamera ??= StaticMainCanvas.GetComponent<Canvas>().worldCamera;
        private Camera MainCamera => _mainCamera ??= Camera.main;

        private void OnEnable()
        {
            // Handlers exist only while enabled; OnDisable removes both, so a disabled window
            // starts no animations.
            EventManager.RegisterHandler<GridObjectCollectEvent>(OnGridObjectCollected);
            EventManager.RegisterHandler<AnimateItemEvent>(OnAnimateItem);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<GridObjectCollectEvent>(OnGridObjectCollected);
            EventManager.UnregisterHandler<AnimateItemEvent>(OnAnimateItem);
        }

        private void OnGridObjectCollected(GridObjectCollectEvent data)
        {
            // Grid elements sit in world space, so the main camera projects their position to
            // screen pixels before the item spawns there.
            Vector2 origin = MainCamera.WorldToScreenPoint(data.gridElementWorldPosition);
            // Collected grid items fly to the Order target with a fixed 10 followers.
            AnimateCollectedItem(
                data.objectData.Icon,
                origin,
                AnimatedItemTargetType.Order);
        }

        private void OnAnimateItem(AnimateItemEvent data)
        {
            Vector2 origin = RectTransformUtility.WorldToScreenPoint(UICamera, data.Origin.position);
            // The handler returns at once; Forget lets the animation run on its own.
            AnimateItem(data.ItemSprite, data.Followers, origin, data.Target).Forget();
        }

        private async UniTask AnimateCollectedItem(
            Sprite itemSprite,
            Vector2 origin,
            AnimatedItemTargetType target,
            float baseDelay = 0.15f)
        {
            await AnimateItem(itemSprite, 10, origin, target);
        }

        private async UniTask AnimateItem(
            Sprite itemSprite,
            int followers,
            Vector2 origin,
            AnimatedItemTargetType target)
        {
            // The view spawns at the screen-space origin at zero scale, so the gather tween grows
            // it from nothing.
            AnimatedItemView itemView = PoolController.Get(origin);

            Transform itemTransform = itemView.transform;

            itemTransform.localScale = Vector3.zero;
            itemView.UpdateView(itemSprite);

            // The follower count and origin are passed on in this event; this method uses the
            // count for nothing else.
            IncreaseFollowersData data = new IncreaseFollowersData
            {
                Position = origin,
                Followers = followers
            };
            EventManager.Send(data);

            float originalScale = GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OriginalScale;
            float randomAngleInDegree = GameSettingProvider.Provider.AssetsData.GetAnimatedItem.RandomAngleInDegree;
            float itemGatherOffset = GameSettingProvider.Provider.AssetsData.GetAnimatedItem.ItemGatherOffset;
            // The offset lies in a square around the origin; e.g. an ItemGatherOffset of 50 puts x
            // and y each in [-50, 50].
            Vector3 randomOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * itemGatherOffset;

            Sequence gatherSeq = DOTween.Sequence();

            // The three joined tweens run together over ItemGatherDuration: they grow the item to
            // OriginalScale, tilt it by -RandomAngleInDegree about z, and move it to the origin
            // plus the random offset.
            gatherSeq.Join(
                itemTransform
                    .DOScale(originalScale, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.ItemGatherDuration)
                    .SetEase(Ease.OutBack));
            gatherSeq.Join(
                itemTransform
                    .DORotate(Vector3.forward * -randomAngleInDegree, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.ItemGatherDuration)
                    .SetEase(Ease.OutBack));

            Vector3 gatherMovement = origin + new Vector2(randomOffset.x, randomOffset.y);
            gatherSeq.Join(
                itemTransform
                    .DOMove(gatherMovement, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.ItemGatherDuration)
                        .SetEase(Ease.InOutBack));

            float holdDelay = Random.Range(GameSettingProvider.Provider.AssetsData.GetAnimatedItem.MinDelay, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.MaxDelay);
            bool isComplete = false;

            // With the default Restart loop type, gather-then-hold replays 5 times; e.g. a 0.3 s
            // gather and a 0.2 s hold give 2.5 s in total.
            Sequence itemSeq = DOTween.Sequence();
            itemSeq.Append(gatherSeq);
            itemSeq.AppendInterval(holdDelay);
            itemSeq.SetLoops(5);
            // OnComplete fires only after the fifth loop, which releases the WaitUntil below.
            itemSeq.OnComplete(() =>
            {
                isComplete = true;
            });

            // Swing end point: the origin shifted left on x by the target's overshoot setting;
            // Orders and any other unlisted type use the Orders setting. E.g. origin (500, 300)
            // and a setting of 80 give (420, 300).
            Vector2 overshootDirectionMovement = origin - new Vector2(target switch
                {
                    AnimatedItemTargetType.Orders => GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OrdersOvershootDirMovement,
                    AnimatedItemTargetType.Order => GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OrderOvershootDirMovement,
                    _ => GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OrdersOvershootDirMovement
                },
                0f);

            // Polls every frame until the loops finish; if the view is destroyed first, the await
            // throws a cancellation and nothing below runs.
            await UniTask.WaitUntil(() => isComplete).AttachExternalCancellation(itemView.destroyCancellationToken);

            // Snapshot of where the gather left the item. The direction from origin is the random
            // offset; e.g. (30, -40) gives magnitude 50 and a perpendicular of (-0.8, -0.6). A
            // zero offset gives no sideways arc.
            Vector2 itemTransformPosition = itemTransform.position;
            Vector3 overshootDirection = itemTransformPosition - origin;
            Vector3 perpendiculer = Vector3.Cross(overshootDirection, Vector3.forward).normalized;
            float magnitude = overshootDirection.magnitude;

            Sequence seq = DOTween.Sequence();
            // The overshoot pushes the item one more offset outward, to origin plus twice the
            // offset, and keeps the scale at OriginalScale.
            seq.Append(itemTransform
                    .DOMove((Vector3)itemTransformPosition + new Vector3(
                            overshootDirection.x,
                            overshootDirection.y), GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OvershootDuration)
                .SetEase(Ease.OutCubic));
            seq.Join(itemTransform
                .DOScale(originalScale, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.OvershootDuration));

            // Next, the item slides to the overshoot-direction point over SwingDuration.
            seq.Append(itemTransform
                    .DOMove(overshootDirectionMovement,
                        GameSettingProvider.Provider.AssetsData.GetAnimatedItem.SwingDuration)
                    .SetEase(Ease.InOutSine));

            // The setter places the item from t in [0, 1]: on the straight line from the snapshot
            // point to the origin, plus a sideways bulge of magnitude*sin(pi*t)*SwingMagnitude.
            // The bulge is zero at both ends and largest at t = 0.5; e.g. magnitude 50 and
            // SwingMagnitude 0.5 peak at 25.
            Sequence swingSeq = DOTween.Sequence();
            swingSeq.Append(
                    DOTween.To(() => 0f, t =>
                    {
                        Vector3 centerDirection = origin - itemTransformPosition;
                        float swingAmount = magnitude * Mathf.Sin(t * Mathf.PI) * GameSettingProvider.Provider.AssetsData.GetAnimatedItem.SwingMagnitude;
                        Vector3 swingPos = (Vector3)itemTransformPosition + centerDirection * t + perpendiculer * swingAmount;
                        itemTransform.position = swingPos;
                    }, 1f,
                        GameSettingProvider.Provider.AssetsData.GetAnimatedItem.SwingDuration)
                .SetEase(Ease.InOutCubic));
            // Rotation reaches a random angle between MinSwingDegree and MaxSwingDegree in half of
            // SwingDuration, then yoyos back, so the two loops span the whole swing.
            swingSeq.Join(itemTransform
                    .DORotate(
                        Vector3.forward * Random.Range(
                            GameSettingProvider.Provider.AssetsData.GetAnimatedItem.MinSwingDegree,
                            GameSettingProvider.Provider.AssetsData.GetAnimatedItem.MaxSwingDegree),
                        GameSettingProvider.Provider.AssetsData.GetAnimatedItem.SwingDuration * 0.5f)
                    .SetEase(Ease.InOutSine)
                    .SetLoops(2, LoopType.Yoyo));

            seq.Append(swingSeq);

            // The target point is read at this moment, after the earlier await, so it reflects the
            // target rect's current position.
            Vector2 targetPosition = GetTargetScreenPosition(target);

            // The final leg joins three tweens over FinalDuration: an InExpo move and a single
            // jump to the same point, both driving position, and a shrink to EndScale within the
            // first half.
            seq.Append(itemTransform
                    .DOMove(targetPosition, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.FinalDuration)
                .SetEase(Ease.InExpo));
            seq.Join(itemTransform
                .DOScale(GameSettingProvider.Provider.AssetsData.GetAnimatedItem.EndScale, GameSettingProvider.Provider.AssetsData.GetAnimatedItem.FinalDuration / 2f));
            seq.Join(itemTransform
                .DOJump(
                    targetPosition,
                    GameSettingProvider.Provider.AssetsData.GetAnimatedItem.SwingMagnitude / 2,
                    1,
                    GameSettingProvider.Provider.AssetsData.GetAnimatedItem.FinalDuration));

            // SetUpdate(true) runs the sequence on unscaled time, so a Time.timeScale of 0 does
            // not stall the flight.
            await seq.SetUpdate(true);

            // No pulse if the view was destroyed during the flight; the target rect depends on the
            // same target type as the landing point. A pulse still running is completed first, so
            // the new one starts from the rect's resting scale.
            if (itemView.destroyCancellationToken.IsCancellationRequested == false)
            {
                RectTransform targetRect = target switch
                {
                    AnimatedItemTargetType.Orders => StaticMainCanvas.OrderLinkerCollectible.OrderShowcaseRect,
                    AnimatedItemTargetType.Order => StaticMainCanvas.OrderLinkerCollectible.CollectedItemInfoRect,
                    _ => StaticMainCanvas.OrderLinkerCollectible.OrderShowcaseRect
                };
                targetRect.DOComplete();
                targetRect.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
            }

            // The view goes back to the pool it came from, matching the LeanPool.Spawn in the pool
            // controller.
            LeanPool.Despawn(itemView.gameObject);
        }

        /// <summary>
        /// Projects the chosen rect's world position through the UI camera to screen pixels. Order
        /// aims at CollectedItemImageParentRect; Orders and any other value aim at
        /// OrderShowcaseRect.
        /// </summary>
        private Vector2 GetTargetScreenPosition(AnimatedItemTargetType target)
        {
            switch (target)
            {
                case AnimatedItemTargetType.Orders:
                {
                    RectTransform missionRect = StaticMainCanvas.OrderLinkerCollectible.OrderShowcaseRect;
                    return RectTransformUtility.WorldToScreenPoint(UICamera, missionRect.position);
                }
                case AnimatedItemTargetType.Order:
                {
                    RectTransform orderRect = StaticMainCanvas.OrderLinkerCollectible.CollectedItemImageParentRect;
                    return RectTransformUtility.WorldToScreenPoint(UICamera, orderRect.position);
                }
                default:
                {
                    RectTransform missionRect = StaticMainCanvas.OrderLinkerCollectible.OrderShowcaseRect;
                    return RectTransformUtility.WorldToScreenPoint(UICamera, missionRect.position);
                }
            }
        }
    }
}
