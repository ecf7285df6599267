/*
 * Drives one row of the upgrade window for a single grid object. SetObjectData must run before
 * UpdateView, OnUpgraded or the click handler, since all of them read _objectData. UpdateView
 * picks one of three looks. A locked row shows the lock with no price. A further-upgradable row
 * shows the level out of 5, the percent step and a price tinted by affordability, and enables the
 * button only when affordable. A fully upgraded row applies the fill look and disables the button.
 * A click only sends an event carrying the object id and this row.
 */
using DG.Tweening;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.Upgrade
{
    public class UpgradeItemEntryView : MonoBehaviour
    {
        [SerializeField] private RectTransform contentRect;
        
        [SerializeField] private Image itemIconImage;
        [SerializeField] private Image itemOutlineIconImage;
        [SerializeField] private TextMeshProUGUI itemNameText;
        [SerializeField] private Image lockImage;
        
        [SerializeField] private RectTransform priceContainer;
        [SerializeField] private Image priceIconImage;
        [SerializeField] private TextMeshProUGUI priceText;
        
        [SerializeField] private RectTransform infoPanelRect;
        [SerializeField] private TextMeshProUGUI upgradeMultiplierText;
        
        [SerializeField] private Button upgradeButton;

        [SerializeField] private Image upgradeButtonBackgroundImage;
        /// <summary>
        /// Price colours: the first two are chosen by affordability, and the third tints the fully
        /// upgraded label.
        /// </summary>
        [SerializeField] private Color affordablePriceColor;
        [SerializeField] private Color inAffordablePriceColor;
        [SerializeField] private Color fullyUpgradedPriceColor;
        [SerializeField] private Sprite buttonBackground;
        [SerializeField] private Sprite lockedButtonBackground;

        /// <summary>
        /// This material and colour give the outline icon its fill look in the locked and fully
        /// upgraded states.
        /// </summary>
        [SerializeField] private Material imageFillMaterial;
        [SerializeField] private Color imageFillColor;

        [SerializeField] private RectTransform itemIconContainerRect;
        /// <summary>
        /// The default position is used for affordable, locked and maxed rows; the other position
        /// is used only when the next upgrade can't be afforded.
        /// </summary>
        [SerializeField] private Vector2 iconContainerDefaultAnchoredPos;

        [SerializeField] private Vector2 iconContainerInAffordableAnchoredPos;
        
        private ObjectData _objectData;

        public ObjectData ObjectData => _objectData;

        public void SetObjectData(ObjectData objectData) => _objectData = objectData;

        
        public void UpdateView(bool isUpgradable, bool isFurtherUpgradable, bool isAffordable, bool isLocked, int savedUpgradeLevel, int collectedObjectCount)
        {
            // The next step's price is derived from the saved upgrade level through the object's
            // own pricing.
            int nextUpgradeCost = _objectData.CalculateUpgradePrice(savedUpgradeLevel);
            
            itemOutlineIconImage.sprite = _objectData.Icon;

            // Rows are reused, so shared parts are reset before branching; the locked branch then
            // replaces the background.
            upgradeButtonBackgroundImage.sprite = buttonBackground;
            lockImage.gameObject.SetActive(false);
            
            if (isLocked)
            {
                SetViewLocked();
                return;
            }

            if (isFurtherUpgradable)
            {
                // The TextMeshPro size tag shrinks the level part: at level 2 the row reads the
                // name followed by "2/5" at 80% size.
                itemNameText.text = $"{_objectData.Name}<size=80%> {savedUpgradeLevel}/5";
                itemIconImage.sprite = _objectData.Icon;

                upgradeMultiplierText.text = $"+{_objectData.UpgradeStepAmount}%";
                infoPanelRect.gameObject.SetActive(true);
                
                priceContainer.gameObject.SetActive(true);
                priceText.text = $"{nextUpgradeCost}";
                // Affordability changes only the price colour, the icon position and whether the
                // button responds.
                priceText.color = isAffordable ? affordablePriceColor : inAffordablePriceColor;

                itemIconContainerRect.anchoredPosition = isAffordable ? iconContainerDefaultAnchoredPos : iconContainerInAffordableAnchoredPos;
                
                // Clears the fill look that the locked and maxed branches apply, since this row
                // may have shown one of those states before.
                itemOutlineIconImage.material = null;
                itemOutlineIconImage.color = Color.white;
                upgradeButton.interactable = isAffordable;
                return;
            }
            
            itemNameText.text = $"{_objectData.Name}<size=80%> {savedUpgradeLevel}/5";
            itemIconImage.sprite = _objectData.Icon;
            
            itemIconContainerRect.anchoredPosition = iconContainerDefaultAnchoredPos;
            
            itemOutlineIconImage.material = imageFillMaterial;
            itemOutlineIconImage.color = imageFillColor;
            
            
            upgradeMultiplierText.text = "";
            infoPanelRect.gameObject.SetActive(false);
            
            priceContainer.gameObject.SetActive(false);

            // ToHtmlStringRGB gives six hex digits without alpha, which form a TextMeshPro colour
            // tag around the localized label.
            priceText.text = $"<color=#{ColorUtility.ToHtmlStringRGB(fullyUpgradedPriceColor)}>{LocalizationConstants.Common.FULLY_UPGRADED}</color>";

            upgradeButton.interactable = false;
        }

        /// <summary>
        /// A locked row shows the bare name with no level, the lock icon and the locked background,
        /// and hides its info and price.
        /// </summary>
        private void SetViewLocked()
        {
            upgradeButtonBackgroundImage.sprite = lockedButtonBackground;
            itemNameText.text = $"{_objectData.Name}";
            itemIconImage.sprite = _objectData.Icon;
            itemOutlineIconImage.material = imageFillMaterial;
            itemOutlineIconImage.color = imageFillColor;
            
            itemIconContainerRect.anchoredPosition = iconContainerDefaultAnchoredPos;
            
            upgradeMultiplierText.text = "";
            
            lockImage.gameObject.SetActive(true);
            infoPanelRect.gameObject.SetActive(false);
            priceContainer.gameObject.SetActive(false);
            
            upgradeButton.interactable = false;
        }

        public void OnUpgraded()
        {
            // Grows to 1.1 and back in two yoyo loops of 0.2 s after a 0.5 s delay, ending 0.9 s
            // after the call; SetUpdate(true) runs it on unscaled time, so it also plays while
            // Time.timeScale is 0.
            contentRect.DOScale(Vector2.one * 1.1f, 0.2f).SetLoops(2, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.Linear).SetUpdate(true);
        }

        public void _OnUpgradeClicked()
        {
            // Only reports the click; the upgrade itself and any refresh of this row are left to
            // the event's handlers.
            EventManager.Send(ObjectUpgradeButtonClickedEvent.Create(_objectData.Id, this));
        }

        public void SetActive(bool isActive) => gameObject.SetActive(isActive);
    }
}
