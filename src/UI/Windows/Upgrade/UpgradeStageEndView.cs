using DG.Tweening;
using LanroTra.Data;
using LanroTra.Extensions;
using LanroTra.Extensions.Constants;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Window;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.Upgrade
{
    /// <summary>
    /// Panel at the end of the upgrade list showing the next stage's cost, preview and which unlock
    /// conditions are still unmet.
    /// </summary>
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
        
        /// <summary>
        /// currentStageData and currencyCondition are not read; affordability is recomputed from
        /// the live currency count instead.
        /// </summary>
        public void UpdateView(LevelData currentStageData, LevelData nextStageData, bool currencyCondition, bool gridLevelCondition, bool upgradeCondition, bool readyForLevelUp)
        {
            if (nextStageData == null)
            {
                //This is the last level, no more stages
                return;
            }

            int currentCurrencyCount = CurrencySystem.GetCurrencyCount(SaveDataManager.Instance.Data.StageCurrencyId);
            int requiredCurrencyCount = nextStageData.RequiredCurrency;
            bool isCurrencyConditionFulfilled = currentCurrencyCount >= requiredCurrencyCount;
            
            string costColorString = ColorUtility.ToHtmlStringRGB(isCurrencyConditionFulfilled ? GlobalConstants.COLOR_WHITE : inAffordablePriceColor);
            // Only the owned amount is coloured, e.g. 7 of 10 shows "7" in the unaffordable colour
            // then " / 10".
            string costString = $"<color=#{costColorString}>{currentCurrencyCount}</color> / {requiredCurrencyCount}";
            nextStageCostText.text = costString;
            
            Sprite nextLevelSprite = nextStageData.StagePreviewImage;

            nextLevelImage.sprite = nextLevelSprite;
            nextLevelImageOverlay.sprite = nextLevelSprite;
            // A zero-duration fade sets the overlay alpha at once: hidden when the level-up is
            // ready, opaque otherwise.
            nextLevelImageOverlay.DOFade(readyForLevelUp ? 0 : 1, 0);
            nextLevelLockImage.gameObject.SetActive(!readyForLevelUp);

            nextLevelButton.interactable = readyForLevelUp;
            nextLevelButtonImage.sprite = readyForLevelUp ? nextLevelUnlockedSprite : nextLevelLockedSprite;
            
            // Each condition row is shown only while its condition is still unmet.
            upgradeConditionRect.gameObject.SetActive(!upgradeCondition);
            gridLevelConditionRect.gameObject.SetActive(!gridLevelCondition);
        }

        public void _OnNextStageButtonClicked()
        {
            int currentCurrencyCount = CurrencySystem.GetCurrencyCount(SaveDataManager.Instance.Data.StageCurrencyId);
            // The requirement here comes from the current level's data, while UpdateView shows the
            // next stage's RequiredCurrency.
            int requiredCurrencyCount = GameManager.Instance.LevelManager.CurrentLevelData.RequiredCurrency;
            bool isCurrencyConditionFulfilled = currentCurrencyCount >= requiredCurrencyCount;
            
            if (!isCurrencyConditionFulfilled)
            {
                GameManager.Instance.WarningWindow.Open(LocalizationConstants.Common.INSUFFICIENT_FUNDS, LocalizationConstants.Common.KEEP_SELLING);
                return;
            }
            
            // Spends a fixed 10, not requiredCurrencyCount; the return value is not checked.
            CurrencySystem.TryToSpendCurrency(SaveDataManager.Instance.Data.StageCurrencyId, 10);
            // The index is saved before the level loads, so the new stage persists even if loading
            // is interrupted.
            SaveDataManager.Instance.Data.StageIndex++;
            SaveDataManager.Instance.Save();
            GameManager.Instance.LevelManager.LoadLevel();
        }
    }
}
