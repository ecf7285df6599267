/*
 * Builds the onboarding sequence that teaches order claiming. It saves a background value,
 * reshuffles the city weather and locks the grid. It then shows tapped dialogs that point at a new
 * order, claim one of its cells, describe the selected order, and compare a claimed order with a
 * new one. Afterwards it claims further cells, refreshes the order grids, plays a sound and order
 * animations, and spawns a big link feedback. Lookups inside lambdas run against the live
 * OrderSystem when each step executes, while the base module builds the list once per Execute and
 * skips steps already counted as done.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Input.Events;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Modules
{
    public class ClaimOrderOnboardingModule : Base.BaseOnboardingModule
    {
        /// <summary>
        /// Save id for the completion event: the string hash of the class name, as text.
        /// </summary>
        public override string OnboardingSaveIdKey => nameof(ClaimOrderOnboardingModule).GetHashCode().ToString();
        
        private OrderSystem _orderSystem;
        /// <summary>
        /// Found by type on first access and cached for all later steps.
        /// </summary>
        private OrderSystem OrderSystem => _orderSystem ??= GameObject.FindObjectOfType<OrderSystem>();
        
        protected sealed override void CreateCommands()
        {
            {
                // Stores the order system's GridWeirdnessLevel under the
                // night-background key.
                _commands.Add(new ApplyActionCommand(
                    () => SaveSystem.Set(Constants.BACKGROUND_UNLOCKED_NIGHT_KEY_STRING, OrderSystem.GridWeirdnessLevel)
                ));
                _commands.Add(new ApplyActionCommand(
                    () => CityWeatherManager.Instance.ApplyShuffledWeathers()
                ));
                // The list is empty and applyForAllCells is false, so this step changes no cell;
                // after a 1.5 s pause, all cells are disabled.
                _commands.Add(new ChangeGridInteractionCommand(
                    new List<Vector2Int>() { }, true, false
                ));
                _commands.Add(new WaitForTimeSpanCommand(1.5f));

                _commands.Add(new ChangeGridInteractionCommand(
                    false, true, true
                ));
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // Expects at least one order in the New state. The pointed-at field is the
                        // one at cell position (0,0); if no field sits there, the first field of
                        // the order's UI list is used.
                        var orderNew = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New);
                        var orderNewField = orderNew.OrderUIList.Find(_ => _.CellPosition == Vector2.zero);
                        if (orderNewField == null)
                        {
                            orderNewField = orderNew.OrderUIList[0];
                        }
                        var orderNewFieldScreenPosition = Camera.main.WorldToScreenPoint(orderNewField.transform.position);
                        var orderNewFieldCanvasPosition = new Vector2(80, -200);
                        // Fills the localized ORDERS_NEW text with the time to claim in minutes as
                        // its only format argument.
                        var orderNewString = string.Format(Language.Get(Tutorials.ORDERS_NEW), OrderSystem.OrderTimeToClaimInMinutes);
                        
                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(orderNewFieldScreenPosition, orderNewFieldCanvasPosition, orderNewString);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderNewField.transform).Forget();
                    }
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        var orderNew = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New);
                        // If a New order has a field on the Ready line, its UI feedback is cleared
                        // before the claim; when there is no such order, this part is skipped.
                        var orderReady = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New && _.OrderUIList.Exists(_ => _.OrderLine == OrderLine.Ready));
                        if (orderReady != null)
                        {
                            foreach (var orderUI in orderReady.OrderUIList)
                            {
                                orderUI.CleanupFeedback();
                            }
                        }
                        
                        var orderNewField = orderNew.OrderUIList.Find(_ => _.CellPosition == Vector2.zero);
                        if (orderNewField == null)
                        {
                            orderNewField = orderNew.OrderUIList[0];
                        }
                        // Claims the cell of the field pointed at in the previous step, chosen by
                        // the same (0,0)-or-first rule, and re-renders that field.
                        orderNewField.Cell.Claim();
                        orderNewField.ReRender();

                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderNewField.transform).Forget();
                    }
                ));
                _commands.Add(new WaitForTimeSpanCommand(3f));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                // The dialog from the earlier step stays up through the claim, the 3 s pause and
                // the next tap, and is removed only here.
                _commands.Add(new ApplyActionCommand(
                    () => ViewUtils.Instance.CleanupDialogBox()
                ));
                
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // Selects the first New order with no field on the Ready line; if there is
                        // none, Find returns null and null is assigned.
                        var selectedOrder = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New && !_.OrderUIList.Exists(_ => _.OrderLine == OrderLine.Ready));
                        OrderSystem.SelectedOrder = selectedOrder;
                    }
                ));
                
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // Here the first New order is taken without the Ready filter, and its
                        // field at (1,1) anchors the dialog; there is no fallback, so that field
                        // has to exist.
                        var selectedOrder = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New);
                        var orderNewField = selectedOrder.OrderUIList.Find(_ => _.CellPosition == Vector2.one);
                        var orderNewFieldScreenPosition = Camera.main.WorldToScreenPoint(orderNewField.transform.position);
                        var orderNewFieldCanvasPosition = new Vector2(80, 1275);
                        // ORDERS_SELECTED receives the Faculty's first, second and third
                        // ingredient name keys in that order. The three magnify effects use a
                        // fixed 50 by 50 size.
                        var orderDescriptionString = string.Format(Language.Get(Tutorials.ORDERS_SELECTED), selectedOrder.Faculty.IngredientFirst.NameTKey, selectedOrder.Faculty.IngredientSecond.NameTKey, selectedOrder.Faculty.IngredientThird.NameTKey);

                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(orderNewFieldScreenPosition, orderNewFieldCanvasPosition, orderDescriptionString);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(selectedOrder.PureOrder.QualityRendererUI.transform, new Vector2(50f, 50f)).Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(selectedOrder.PureOrder.FacultyRenderer.transform, new Vector2(50f, 50f)).Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(selectedOrder.PureOrder.ItemRenderer.transform, new Vector2(50f, 50f)).Forget();
                    }
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new ApplyActionCommand(
                    () => ViewUtils.Instance.CleanupDialogBox()
                ));
                
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        var orderNew = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.New);
                        // Both a New and a Claimed order have to exist. The dialog text is the
                        // Claimed order's description, anchored at its field at (0,1), then a
                        // blank line, then the New text for the New order's (0,0)-or-first field.
                        var orderClaimed = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.Claimed);
                        
                        var orderNewCell = orderNew.OrderUIList.Find(_ => _.CellPosition == Vector2.zero);
                        if (orderNewCell == null)
                        {
                            orderNewCell = orderNew.OrderUIList[0];
                        }
                        var orderNewString = string.Format(Language.Get(Tutorials.ORDERS_NEW), OrderSystem.OrderTimeToClaimInMinutes);
                        
                        var orderClaimedCell = orderClaimed.OrderUIList.Find(_ => _.CellPosition == Vector2.up);
                        var orderClaimedCellScreenPosition = Camera.main.WorldToScreenPoint(orderClaimedCell.transform.position);
                        var orderClaimedCellCanvasPosition = new Vector2(80, 975);
                        var orderClaimedString = string.Format(Language.Get(Tutorials.ORDERS_SELECTED), orderClaimed.Faculty.IngredientFirst.NameTKey, orderClaimed.Faculty.IngredientSecond.NameTKey, orderClaimed.Faculty.IngredientThird.NameTKey);

                        var dialogDescription = $"{orderClaimedString}\n\n{orderNewString}";
                        
                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(orderClaimedCellScreenPosition, orderClaimedCellCanvasPosition, dialogDescription);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderClaimedCell.PureOrderUI.QualityRendererUI.transform, new Vector2(50f, 50f)).Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderClaimedCell.PureOrderUI.FacultyRenderer.transform, new Vector2(50f, 50f)).Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderClaimedCell.PureOrderUI.ItemRenderer.transform, new Vector2(50f, 50f)).Forget();
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(orderNewCell.transform).Forget();
                    }
                ));
                
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // This runs right after the combined dialog is shown and before the tap
                        // wait, so the selection moves to the first Claimed order while the dialog
                        // is still up.
                        var selectedOrder = OrderSystem.Orders.Find(_ => _.OrderState == OrderSystem.OrderState.Claimed);
                        OrderSystem.SelectedOrder = selectedOrder;
                    }
                ));
                
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new ApplyActionCommand(
                    () => ViewUtils.Instance.CleanupDialogBox()
                ));
                
                // After the tap, a late claim is tried and the claimed-orders grid is refreshed.
                // Then another cell is claimed, and the grid is updated with level progression.
                _commands.Add(new ApplyActionCommand(
                    () => OrderSystem.TryLateClaim()
                ));
                _commands.Add(new ApplyActionCommand(
                    () => OrderSystem.UpdateClaimedOrdersGrid()
                ));
                // The chain has no null checks: there has to be an order with no field at (0,1),
                // and that order needs a field at (0,0).
                _commands.Add(new ApplyActionCommand(
                    () => OrderSystem.Orders.Find(_ => !_.OrderUIList.Exists(__ => __.CellPosition == Vector2.up)).OrderUIList.Find(_ => _.CellPosition == Vector2.zero).Cell.Claim()
                ));
                _commands.Add(new ApplyActionCommand(
                    () => OrderSystem.UpdateOrdersGridWithLevelProgression()
                ));
                _commands.Add(new WaitForTimeSpanCommand(0.2f));
                _commands.Add(new ApplyActionCommand(
                    () => SoundSystem.Instance.PlayUI(name: "NewOrdersAppeared")
                ));
                // Unlike the lambdas, this lookup runs while the list is built at the start of
                // Execute, so it sees the orders present at that time. It picks the order in
                // OrdersGroup whose level number is one below DesiredLevelToBeUnlocked, for
                // example level 4 when 5 is desired.
                var orderForAnimation = OrderSystem.OrdersGroup.Orders.Find(_ => _.PureOrder.LevelNumber == OrderSystem.DesiredLevelToBeUnlocked - 1);
                // Called twice with the same order and this module, between the sound step and the
                // 0.8 s wait.
                CommandHelpers.AnimateRandomOrderForTutorial(orderForAnimation, this);
                CommandHelpers.AnimateRandomOrderForTutorial(orderForAnimation, this);

                _commands.Add(new WaitForTimeSpanCommand(0.8f));
                // GetRandomOrderPointOnScreen is evaluated when this step runs, so each run picks
                // a fresh point.
                _commands.Add(new ApplyActionCommand(
                    () => ViewUtils.Instance.SpawnOrderLinkAnimationForUI(GetRandomOrderPointOnScreen(), UI.Orders.FeedbackType.BigFeedback)
                ));
                _commands.Add(new WaitForTimeSpanCommand(0.5f));
            }
        }

        /// <summary>
        /// Picks a random order among those with no field at (0,1), then a random field of that
        /// order at (1,1) or (1,0), and returns the field's screen position. Random.Range with ints
        /// excludes the upper bound, so with 3 orders the index is 0, 1 or 2. If either list is
        /// empty, the index 0 is out of range.
        /// </summary>
        private Vector2 GetRandomOrderPointOnScreen()
        {
            var orders = OrderSystem.Orders.FindAll(_ => !_.OrderUIList.Exists(_ => _.CellPosition == Vector2.up));
            var order = orders[Random.Range(0, orders.Count)];
            var orderFields = order.OrderUIList.FindAll(_ => _.CellPosition == Vector2.one || _.CellPosition == Vector2.right);
            return Camera.main.WorldToScreenPoint(orderFields[Random.Range(0, orderFields.Count)].transform.position);
        }
    }
}
