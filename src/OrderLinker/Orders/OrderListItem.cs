/*
 * Drives one row of an order card, showing how many of one piece type are still needed, or a tick
 * once the card is done. Init binds the row to a card and a target. While enabled, the row listens
 * for collection changes, which refresh its count and push a status to its card. It also listens
 * for order completion, which it matches on the card reference to switch the row to its tick.
 */
using LanroTra.OrderLinker.Grids;
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.OrderLinker.Orders {
  public class OrderListItem : MonoBehaviour {
    [SerializeField] private GameObject tick;
    [SerializeField] private TextMeshProUGUI targetText;
    [SerializeField] private Image iconOutline;
    [SerializeField] private Image icon;
    private ObjectData targetObjectData;
    private int targetCount;
    private GridObjectType gridObjectType;

    private OrderSystem OrderSystem {
      get {
        if (_OrderSystem == null) {
          _OrderSystem = OrderSystem.Instance;
        }

        return _OrderSystem;
      }
    }

    public bool IsCompleted { get; private set; }
    private OrderSystem _OrderSystem;
    private OrderUI orderUI;

    private void OnEnable() { RegisterEvents(); }
    private void OnDisable() { UnregisterEvents(); }

    private void RegisterEvents() {
      // Unregistering first keeps the handler from being added twice if registration repeats
      // without a matching unregister.
      EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
      EventManager.RegisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
      EventManager.UnregisterHandler<CollectedObjectsChangeEvent>(
          OnCollectedObjectsChangeEvent);
      EventManager.RegisterHandler<CollectedObjectsChangeEvent>(
          OnCollectedObjectsChangeEvent);
    }

    private void UnregisterEvents() {
      EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
      EventManager.UnregisterHandler<CollectedObjectsChangeEvent>(
          OnCollectedObjectsChangeEvent);
    }

    /// <summary>
    /// Only the rows of the completed card change. IsCompleted then stays true
    /// until Init runs again.
    /// </summary>
    private void OnOrderCompleteEvent(OrderCompleteEvent e) {
      if (e.orderUI == orderUI) {
        IsCompleted = true;
        SetActivate(false);
      }
    }

    private void OnCollectedObjectsChangeEvent(CollectedObjectsChangeEvent e) {
      // Status is pushed first; a completed row keeps its tick and skips the count update.
      UpdateOrderUIStatu();
      if (!IsCompleted) {
        SetTargetText();
      }
    }

    /// <summary>
    /// Resets IsCompleted so a reused row starts counting again; objectData must be non-null
    /// because its type and icon are read at once.
    /// </summary>
    public void Init(ObjectData objectData, int targetCount, OrderUI orderUI) {
      IsCompleted = false;
      this.orderUI = orderUI;
      this.targetCount = targetCount;
      this.targetObjectData = objectData;
      gridObjectType = targetObjectData.GridObjectType;

      iconOutline.sprite = targetObjectData.Icon;
      icon.sprite = targetObjectData.Icon;

      SetActivate(true);
      SetTargetText();
    }

    private void SetTargetText() {
      var collectedItemCount = OrderSystem.Instance.
          GetCollectedObjectCount(gridObjectType);


      // Example: target 5 with 3 collected shows 2; with 7 collected the difference is -2 and the
      // text is clamped to 0.
      var remainingCount = targetCount - collectedItemCount;
      if (remainingCount >= 0) {
        targetText.text = remainingCount.ToString();
      } else {
        targetText.text = "0";
      }
    }

    /// <summary>
    /// True shows the remaining count and hides the tick; false does the reverse.
    /// </summary>
    private void SetActivate(bool isActive) {
      tick.SetActive(!isActive);
      targetText.gameObject.SetActive(isActive);
    }

    private void UpdateOrderUIStatu() {
      OrderUIStatu targetOrderUIStatu;
      if (IsCompleted) {
        SetActivate(false);
        targetOrderUIStatu = (OrderUIStatu.Active);
      } else {
        var collectedItemCount = OrderSystem.Instance.
            GetCollectedObjectCount(gridObjectType);
        if (collectedItemCount == 0) {
          SetActivate(isActive: true);
        } else {
          SetActivate(!IsCompleted);
        }

        // Example: target 5 with 3 collected gives InProgress; 5 or more collected gives Active.
        if (targetCount > collectedItemCount) {
          targetOrderUIStatu = OrderUIStatu.InProgress;
        } else {
          targetOrderUIStatu = OrderUIStatu.Active;
        }
      }

      // orderUI is null until Init runs, so an event before then pushes no status to any card.
      orderUI?.SetUIStatu(targetOrderUIStatu);
    }
  }
}
