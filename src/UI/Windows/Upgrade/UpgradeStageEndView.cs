/*
 * Shows the next stage's unlock card. The cost reads as current gold over required gold, with the
 * current amount tinted while short. The next stage's image gets an overlay and a lock until the
 * stage is ready. The button works only when ready, and each condition hint stays visible until
 * its condition holds. On click, gold is checked again against the next level's RequiredCurrency.
 * A shortfall shows a toast; otherwise the cost is deducted and StageEndClickedEvent is sent.
 */
using DG.Tweening;
using LanroTra.Constants;
using LanroTra.OrderLinker.LevelEnd.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.Upgrade
{
    public class UpgradeStageEndView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI nextStageTitle;
        [SerializeField] private TextMeshProUGUI nextStageCostText;
        
        [SerializeField] private Image nextLevelImage;
        [SerializeField] private Image nextLevelImageOverlay;
        [SerializeField] private Image nextLevelLockImage;
        
        [SerializeField] private Button nextLevelButton;
        [SerializeField] private Image nextLevelButtonImage;
        [SerializeField] private Sprite nextLevelUnlockedSprite;
        [SerializeField] private Sprite nextLevelLockedSprite;

        [SerializeField] private RectTransform upgradeConditionRect;
        [SerializeField] private RectTransform gridLevelConditionRect;
        
        [SerializeField] private Color inAffordablePriceColor;
        
        public void UpdateView(LevelData currentStageData, LevelData nextStageData, bool currencyCondition, bool gridLevelCondition, bool upgradeCondition, bool readyForLevelUp)
        {
            // Returns before changing anything, so the card keeps whatever it last showed.
            if (nextStageData == null)
            {
                //This is the last level, no more stages
                return;
            }

            // Affordability comes from the live gold balance compared with the next stage's
            // RequiredCurrency.
            int currentCurrencyCount = (int)CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency;
            int requiredCurrencyCount = nextStageData.RequiredCurrency;
            bool isCurrencyConditionFulfilled = currentCurrencyCount >= requiredCurrencyCount;
            
            string costColorString = ColorUtility.ToHtmlStringRGB(isCurrencyConditionFulfilled ? Color.white : inAffordablePriceColor);
            // For example, 120 of 200 gold renders as a colour tag around 120 followed by " /
            // 200"; only the current amount is tinted, and it turns white once it reaches 200.
            string costString = $"<color=#{costColorString}>{currentCurrencyCount}</color> / {requiredCurrencyCount}";
            nextStageCostText.text = costString;
            
            Sprite nextLevelSprite = nextStageData.levelEndSprite;

            nextLevelImage.sprite = nextLevelSprite;
            nextLevelImageOverlay.sprite = nextLevelSprite;
            // A zero-duration fade sets the overlay alpha straight away: 0 hides it when ready, 1
            // shows it otherwise.
            nextLevelImageOverlay.DOFade(readyForLevelUp ? 0 : 1, 0);
            nextLevelLockImage.gameObject.SetActive(!readyForLevelUp);

            nextLevelButton.interactable = readyForLevelUp;
            nextLevelButtonImage.sprite = readyForLevelUp ? nextLevelUnlockedSprite : nextLevelLockedSprite;
            
            // Each hint is shown only while its condition is unmet.
            upgradeConditionRect.gameObject.SetActive(!upgradeCondition);
            gridLevelConditionRect.gameObject.SetActive(!gridLevelCondition);
        }

        public void _OnNextStageButtonClicked()
        {
            // Gold is checked again at click time, since the balance may have changed after the
            // card was drawn.
            int currentCurrencyCount = (int)CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency;
            // The requirement is the next stage's RequiredCurrency, the cost UpdateView shows.
            int requiredCurrencyCount = LevelSystem.Instance.GetNextLevelData().RequiredCurrency;
            bool isCurrencyConditionFulfilled = currentCurrencyCount >= requiredCurrencyCount;
            
            if (!isCurrencyConditionFulfilled)
            {
                // The toast joins two localized messages on separate lines.
                WindowSystem.Instance.Get<ToastMessageWindow>().ShowPanel($"{LocalizationConstants.Common.INSUFFICIENT_FUNDS}\n{LocalizationConstants.Common.KEEP_SELLING}");
                return;
            }
            
            // Spends the shown cost, then LevelEndController raises the level and loads the next
            // stage.
            CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).AddCurrency(-requiredCurrencyCount);
            EventManager.Send(StageEndClickedEvent.Create());
        }
    }
}
