/*
 * Builds the onboarding sequence for the upgrade window: the grid is locked, a dialog, tapping
 * hand and magnify effect point at the upgrade button, the window opens, two more dialogs explain
 * its top-left entry while an income demonstration runs, then the window closes and the grid is
 * unlocked. The base module runs the commands in list order and saves progress as a count, so
 * inserting, removing or reordering commands shifts which steps a resumed run skips.
 */
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.Systems.Input.Events;
using LanroTra.UI.Footer;
using LanroTra.UI.Windows.Upgrade;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Modules
{
    public class ActivateUpgradeOnboardingModule : Base.BaseOnboardingModule
    {
        public const int UpgradeButtonActivationGridUpdateCount = 1;
        
        private UpgradeButtonView _upgradeButtonView;
        
        private string UpgradeButtonActivatedKey => nameof(UpgradeButtonActivatedKey).GetHashCode().ToString();
        /// <summary>
        /// Save id sent in the completion event: the string hash of the class name, as text. It is
        /// separate from the per-type key the base class uses for the completed-command count.
        /// </summary>
        public override string OnboardingSaveIdKey => nameof(ActivateUpgradeOnboardingModule).GetHashCode().ToString();
        private UpgradeButtonView UpgradeButtonView => _upgradeButtonView ??= Object.FindObjectOfType<UpgradeButtonView>();
        
        protected sealed override void CreateCommands()
        {
            // Looked up once while the list is built and captured by the lambdas below, so every
            // step acts on this same window instance.
            var upgradeWindow = Object.FindObjectOfType<UpgradeWindow>();
        
            {
                _commands.Add(new ApplyActionCommand(
                    () => upgradeWindow.ForceInitialize()
                ));
                // Disables every grid cell for the whole tutorial; the final command turns them
                // all back on.
                _commands.Add(new ChangeGridInteractionCommand(
                    false, true, false
                ));
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // The dialog is anchored to the button's screen point, which is derived
                        // from the grid corner. The canvas position and the hand position are
                        // fixed values.
                        var upgradeButtonScreenPosition = GetUpgradeButtonScreenPosition();
                        var upgradeButtonCanvasPosition = new Vector2(1015, -120);
                        
                        var tapHandPosition = new Vector2(250, -350);
            
                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(upgradeButtonScreenPosition, upgradeButtonCanvasPosition, Tutorials.SIMULATION_UPGRADE_MENU);
                        ViewUtils.Instance.ShowTappingHand(tapHandPosition);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(UpgradeButtonView.transform, UpgradeButtonView.GetComponentInChildren<RectTransform>().sizeDelta).Forget();
                    }
                ));
                // Holds the sequence until a PointerTapEvent arrives, then hides the hand and
                // dialog before the window is activated.
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new HideTappingHandCommand());
                _commands.Add(new HideDialogBoxCommand());
                _commands.Add(new ApplyActionCommand(
                    () => upgradeWindow.gameObject.SetActive(true)
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        // The entry view is read when this step runs, after the window has been
                        // activated, not when the list is built.
                        var upgradeFeatureButtonScreenPosition = upgradeWindow.GetTopLeftEntryView().transform.position;
                        var upgradeFeatureButtonCanvasPosition = new Vector2(0, 225);
                        
                        var tapHandPosition = new Vector2(-200, 200);
            
                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(upgradeFeatureButtonScreenPosition, upgradeFeatureButtonCanvasPosition, Tutorials.SIMULATION_UPGRADE_SPEED);
                        ViewUtils.Instance.ShowTappingHand(tapHandPosition);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(upgradeWindow.GetTopLeftEntryView().transform, upgradeWindow.GetTopLeftEntryView().GetComponentInChildren<RectTransform>().sizeDelta).Forget();
                    }
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new HideTappingHandCommand());
                _commands.Add(new HideDialogBoxCommand());
                _commands.Add(new WaitForTimeSpanCommand(Constants.COMMAND_DEFAULT_WAIT_SECONDS));
                // The demonstration starts here and is cancelled only after the income dialog has
                // been tapped away, so it is still running while that dialog is shown.
                _commands.Add(new ApplyActionCommand(
                    () => upgradeWindow.DemonstrateUpgradeIncome()
                ));
                _commands.Add(new WaitForTimeSpanCommand(Constants.COMMAND_MINIMUM_WAIT_SECONDS));
                _commands.Add(new ApplyActionCommand(
                    () =>
                    {
                        var upgradeFeatureButtonScreenPosition = upgradeWindow.GetTopLeftEntryView().transform.position;
                        // This is the same entry as in the speed step, but the offsets differ:
                        // canvas (0,216) and hand (-75,375), instead of (0,225) and (-200,200).
                        var upgradeFeatureButtonCanvasPosition = new Vector2(0, 216);
                        
                        var tapHandPosition = new Vector2(-75, 375);
            
                        ViewUtils.Instance.ShowInputBlocker().Forget();
                        ViewUtils.Instance.ShowTutorialDialog(upgradeFeatureButtonScreenPosition, upgradeFeatureButtonCanvasPosition, Tutorials.SIMULATION_UPGRADE_INCOME);
                        ViewUtils.Instance.ShowTappingHand(tapHandPosition);
                        ViewUtils.Instance.PlayMagnifyEffectForTarget(upgradeWindow.GetTopLeftEntryView().transform, upgradeWindow.GetTopLeftEntryView().GetComponentInChildren<RectTransform>().sizeDelta).Forget();
                    }
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                _commands.Add(new HideTappingHandCommand());
                _commands.Add(new HideDialogBoxCommand());
                _commands.Add(new ApplyActionCommand(
                    () => upgradeWindow.CancelUpgradeDemonstration()
                ));
                _commands.Add(new WaitForEventCommand<PointerTapEvent>());
                // After one more tap the window is deactivated, and the next command makes every
                // grid cell interactable again.
                _commands.Add(new ApplyActionCommand(
                    () => upgradeWindow.gameObject.SetActive(false)
                ));
                _commands.Add(new ChangeGridInteractionCommand(true, true, true));
            }
        }

        /// <summary>
        /// Returns the screen point half a world unit below the grid's bottom-right corner, as
        /// projected by the main camera; the depth is dropped in the conversion to Vector2. For a
        /// corner at (3, -4, 0), the world point is (3, -4.5, 0). The grid manager is found by type
        /// on every call.
        /// </summary>
        private Vector2 GetUpgradeButtonScreenPosition()
        {
            var gridManager = Object.FindObjectOfType<LanroTra.OrderLinker.Grids.GridManager>();
            var gridBottomRight = gridManager.BottomRight;

            Vector3 offset = new Vector3(0f, -0.5f);
            var upgradeButtonWorldPosition = gridBottomRight + offset;
            var upgradeButtonScreenPosition = Camera.main.WorldToScreenPoint(upgradeButtonWorldPosition);
        
            return upgradeButtonScreenPosition;
        }
    }
}
