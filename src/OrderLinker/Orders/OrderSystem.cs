/*
 * Holds the player's order progress: collected piece counts, experience and level in SavedAs
 * fields, plus the currency and experience multipliers. Each collected piece raises its type's
 * count, then completes at most one satisfied order card. The OrderCompleteEvent that follows
 * spends the card's items, pays currency and experience scaled by the multipliers, and may raise
 * the level. Level load and unload events refill the pool of piece data that GetRandomObjectData
 * and the other lookups read. IsReady stays false from a reset until the next LevelLoadedEvent,
 * and invoking ResetDataAction runs ResetData, which restores starting values and reloads the
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Analytics;
using LanroTra.OrderLinker.Analytics.Events;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using LanroTra.UI.Footer.Events;
using LanroTra.Utility.Extentions;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace LanroTra.OrderLinker.Orders {
  public class OrderSystem : BaseSystem<OrderSystem> {
    private GridObjectsData gridObjectsData;
    public UnityAction ResetDataAction;
    public float Exp => experience;
    [SavedAs("OrderSystem.Experience")] private float experience;
    public int Level => level;
    /// <summary>
    /// Player level starts at 1; IncreaseExperience raises it and GetBoardObjects uses it to pick
    /// the unlocked board.
    /// </summary>
    [SavedAs("OrderSystem.Level")] private int level = 1;
    [SavedAs("OrderSystem.CollectedGridObjectTypeCounts")]
    public List<CollectedGridObjectCount> collectedGridObjects = new();
    [SavedAs("OrderSystem.SavedHighestLevelNumber")]
    private int savedHighestLevelNumber;
    /// <summary>
    /// Set by OnLevelLoadedEvent and cleared by ResetData, so
    /// IsAnyOrdersAvailableAndLevelAchievable is false between a reset and the next load.
    /// </summary>
    public bool IsReady { get; private set; }

    private UpgradeSystem _upgradeSystem;

    private UpgradeSystem UpgradeSystem
    {
      get
      {
        return _upgradeSystem;
      }
    }

    /// <summary>
    /// Both multipliers default to 1, meaning no bonus; gain events raise them and loss events put
    /// them back to 1.
    /// </summary>
    private float _currentCurrencyMultiplier=1f;
    private float _currentXpMultiplier=1f;

    public float CurrentCurrencyMultiplier => _currentCurrencyMultiplier;
    public float CurrentXpMultiplier => _currentXpMultiplier;

    private void OnEnable() { 
      RegisterEvents(); 
    }

    private void OnDisable() { 
      UnregisterEvents(); 
    }

    private void RegisterEvents() {
      // When the is_upgrade_started preference is 1, the saved multipliers replace the current
      // ones on every enable.
      if (PlayerPrefs.GetInt("is_upgrade_started") == 1){
      _currentXpMultiplier = PlayerPrefs.GetFloat("upgrade_xp_multiplier");
      _currentCurrencyMultiplier =
      PlayerPrefs.GetFloat("upgrade_currency_multiplier");}

      // Removing before adding keeps ResetData subscribed once even if OnEnable runs again; the
      // event handlers below follow the same pattern.
      ResetDataAction -= ResetData;
      ResetDataAction += ResetData;

      EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloadedEvent);
      EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloadedEvent);

      EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoadedEvent);
      EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoadedEvent);

      EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
      EventManager.RegisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);

      EventManager.UnregisterHandler<GridObjectCollectEvent>(OnGridObjectCollectEvent);
      EventManager.RegisterHandler<GridObjectCollectEvent>(OnGridObjectCollectEvent);

      EventManager.UnregisterHandler<UserGainCoinMultiplierEvent>(OnUserGainCoinMultiplier);
      EventManager.RegisterHandler<UserGainCoinMultiplierEvent>(OnUserGainCoinMultiplier);

      EventManager.UnregisterHandler<UserLostCoinMultiplierEvent>(OnUserLostCoinMultiplier);
      EventManager.RegisterHandler<UserLostCoinMultiplierEvent>(OnUserLostCoinMultiplier);

      EventManager.UnregisterHandler<UserGainXpMultiplierEvent>(OnUserGainXpMultiplier);
      EventManager.RegisterHandler<UserGainXpMultiplierEvent>(OnUserGainXpMultiplier);

      EventManager.UnregisterHandler<UserLostXpMultiplierEvent>(OnUserLostXpMultiplier);
      EventManager.RegisterHandler<UserLostXpMultiplierEvent>(OnUserLostXpMultiplier);
    }  

    private void UnregisterEvents() {
      ResetDataAction -= ResetData;

      EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloadedEvent);

      EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoadedEvent);

      EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);

      EventManager.UnregisterHandler<GridObjectCollectEvent>(OnGridObjectCollectEvent);

      EventManager.UnregisterHandler<UserGainCoinMultiplierEvent>(OnUserGainCoinMultiplier);

      EventManager.UnregisterHandler<UserLostCoinMultiplierEvent>(OnUserLostCoinMultiplier);

      EventManager.UnregisterHandler<UserGainXpMultiplierEvent>(OnUserGainXpMultiplier);

      EventManager.UnregisterHandler<UserLostXpMultiplierEvent>(OnUserLostXpMultiplier);


    }


    private void OnUserGainCoinMultiplier(UserGainCoinMultiplierEvent data) {
      // A gain at the neutral value 1 replaces it rather than adding: from 1, gaining 2 gives 2,
      // and a further 0.5 gives 2.5. Zero or negative gains leave the value unchanged.
      if (data.AddingMultiplier > 0) {
        if (_currentCurrencyMultiplier == 1)
          _currentCurrencyMultiplier = data.AddingMultiplier;
      else
          _currentCurrencyMultiplier += data.AddingMultiplier;
      }

      Debug.LogError($"::OrderSystem::  CurrentCurrencyMultiplier:{CurrentCurrencyMultiplier}");

    }

    private void OnUserLostCoinMultiplier(UserLostCoinMultiplierEvent data) {
      _currentCurrencyMultiplier = 1;
      Debug.LogError($"::OrderSystem::  CurrentCurrencyMultiplier:{CurrentCurrencyMultiplier}");

    }
    
    private void OnUserGainXpMultiplier(UserGainXpMultiplierEvent data) {
      if (data.AddingMultiplier > 0) 
      {
        // Same rule as the coin multiplier: from 1, gaining 1.5 gives 1.5, not 2.5.
        if (_currentXpMultiplier == 1)
          _currentXpMultiplier = data.AddingMultiplier;
      else
        _currentXpMultiplier += data.AddingMultiplier;
      }
      Debug.LogError($"::OrderSystem::  CurrentXpMultiplier:{CurrentXpMultiplier}");
    }

    private void OnUserLostXpMultiplier(UserLostXpMultiplierEvent data) {
      _currentXpMultiplier = 1;
      Debug.LogError($"::OrderSystem::  CurrentXpMultiplier:{CurrentXpMultiplier}");
    }

    private void OnLevelUnloadedEvent(LevelUnloadedEvent e) {
      // The pool is rebuilt from whichever level LevelSystem reports as current at that point.
      SetAvailableObjectDatas();
    }

    [SerializeField] private CurrencyData currencyData;

    private void ResetData() {
      IsReady = false;

      // Saved upgrade multipliers are restored; without a started upgrade, the current multipliers
      // carry through the reset.
      if (PlayerPrefs.GetInt("is_upgrade_started") == 1) {  
      _currentXpMultiplier = PlayerPrefs.GetFloat("upgrade_xp_multiplier");
      _currentCurrencyMultiplier = PlayerPrefs.GetFloat("upgrade_currency_multiplier");}


      availableObjectDatas.Clear();
      level = 1;
      experience = 0;
      collectedGridObjects.Clear();

      // Starting state: 200 currency, level 1, no experience, and stock of 15 Banana and 25
      // Muscle.
      currencyData.SetCurrency(200);

      List<CollectedGridObjectCount> defaultItems =
          new() { new CollectedGridObjectCount() {
        gridObjectType = GridObjectType.Banana,
        count = 15,
          },
          new CollectedGridObjectCount() {
            gridObjectType = GridObjectType.Muscle,
            count = 25,
          }
          };
      collectedGridObjects.AddRange(defaultItems);
      // Old orders are destroyed before the level reloads. The reload rebuilds the board, and its
      // LevelLoadedEvent deals the new forced orders.
      OrderCreator.Instance.DestroyCurrentOrders();
      LevelSystem.Instance.ConfigureAndLoadLevel();
      OrderCreator.Instance.CreateOrders(force: true);
    }

    /// <summary>
    /// Refreshes the piece pool from the newly loaded board.
    /// Then deals fresh orders for it.
    /// </summary>
    private void OnLevelLoadedEvent(LevelLoadedEvent e) {
      // IsReady is set before the pool is filled and orders are dealt, so readiness checks made
      // during dealing can pass.
      IsReady = true;
      SetAvailableObjectDatas();
      OrderCreator.Instance.DestroyCurrentOrders();
      OrderCreator.Instance.CreateOrders(force: true);
    }

    private void OnOrderCompleteEvent(OrderCompleteEvent e) {
      // Items are spent before rewards; experience is added before ExperienceIncreasedEvent is
      // built, so IsLastGridLevelReached reflects any level just gained.
      SpendCollectedObjectsForOrder(e.order);
      currencyData.AddCurrency(e.order.GetPrice() * CurrentCurrencyMultiplier);
      IncreaseExperience(e.order.GetExperience() * CurrentXpMultiplier);
      EventManager.Send(ExperienceIncreasedEvent.Create(IsLastGridLevelReached));
    // First requires the order to have at least one item; that item's type is reported to
    // analytics along with the current level.
    var gridObjectType = e.order.orderItems.First().objectData.GridObjectType;
    AnalyticsController.SendAnalyticsEvent(AnalyticsEvent.Create("linker_level", EventParams.Create().Add("level_progress", "objective_completed").Add("movement", Level).Add("item_collected", (int)gridObjectType)));
    }

    private void SpendCollectedObjectsForOrder(Order order) {
      // Relies on a stock entry existing for every item type, since Find returns null for a
      // missing one. Example: stock 8 and target 5 leave 3.
      foreach (var orderItem in order.orderItems) {
        var collectedGridObject = collectedGridObjects.Find(
            x => x.gridObjectType == orderItem.objectData.GridObjectType);
        collectedGridObject.count -= orderItem.targetCount;
      }
    }

    public int GetCollectedObjectCount(GridObjectType gridObjectType) {
      // Types never collected have no entry and read as 0.
      var collectedGridObjectCount =
          collectedGridObjects.FirstOrDefault(x => x.gridObjectType == gridObjectType);
      if (collectedGridObjectCount == null) {
        return 0;
      }

      return collectedGridObjectCount.count;
    }

    private void OnGridObjectCollectEvent(GridObjectCollectEvent data) {
      CollectedGridObjectCount collectedGridObjectCount =
          collectedGridObjects.Find(x => x.gridObjectType ==
          data.gridObjectType);
      // The first collection of a type adds its entry at count 0 before the increment.
      if (collectedGridObjectCount == null) {
        collectedGridObjectCount = new CollectedGridObjectCount() {
          gridObjectType = data.gridObjectType,
          count = 0,
        };
        collectedGridObjects.Add(collectedGridObjectCount);
      }

      collectedGridObjectCount.count++;
      // Coin spawning gets the type's count after the increment, and the completion check runs
      // last so the new piece counts toward it.
      CurrencySpawner.Instance.SpawnCoin(collectedGridObjectCount.count);
      CollectedObjectsChangeEvent.Create(data.gridObjectType, 1);
      CheckAndCollectOrderIfSatisfied();
    }

    /// <summary>
    /// Completes the first order card whose items are all in stock, empties it and deals a new
    /// order into it. Returns false when no card is satisfied.
    /// </summary>
    public bool CheckAndCollectOrderIfSatisfied() {
      // Only the first satisfied card in OrderUIs order completes per call, so one collected piece
      // completes at most one card.
      var orderUI = OrderCreator.Instance.OrderUIs.FirstOrDefault(x => x.IsSatisfied);
      if (orderUI == null) {
        return false;
      }

      // The event is created from the card while it still holds its order; clearing it afterwards
      // frees the slot that CreateOrders refills without forcing.
      OrderCompleteEvent.Create(orderUI);
      orderUI.SetOrder(null, null);
      OrderCreator.Instance.CreateOrders(false);
      return true;
    }

    /// <summary>
    /// Orders can be made once a level is loaded and its pieces are in the pool.
    /// </summary>
    public bool IsAnyOrdersAvailableAndLevelAchievable() {
      return IsReady && availableObjectDatas.Count > 0;
    }

    /// <summary>
    /// Raises the target count of the current cards' items of that object.
    /// </summary>
    public void IncreaseOrderRequirement(string id, int amount) {
      // Cards without an order are skipped; matching is by objectData.Id, and every matching item
      // on every card is raised, with no satisfaction check here.
      foreach (var orderUI in OrderCreator.Instance.OrderUIs.Where(x => x.Order != null)) {
        foreach (var orderItem in orderUI.Order.orderItems.Where(x => x.objectData.Id == id)) {
          orderItem.targetCount += amount;
        }
      }
    }

    public ObjectData GetRandomObjectData() {
      // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
      // Count-1; an empty pool has no valid index, which IsAnyOrdersAvailableAndLevelAchievable
      // lets callers check first.
      var randomIndex = Random.Range(0, availableObjectDatas.Count);
      return availableObjectDatas[randomIndex];
    }

    public ObjectData GetObjectDataByType(
        GridObjectType gridObjectType) {
      // Returns the first pooled entry of that type, or null when the current level's pool has
      // none.
      foreach (var objectData in availableObjectDatas) {
        if (
            objectData.GridObjectType == gridObjectType) {
          return objectData;
        }
      }

      return default;
    }

    private List<ObjectData> _availableObjectDatas = new();

    public List<ObjectData> availableObjectDatas {
      get => _availableObjectDatas;
      set => _availableObjectDatas = value;
    }

    public List<ObjectData> GetRandomObjectDatas(int itemCount) {
      List<ObjectData> previousAvailableItems = new();
      // The shared pool is shuffled in place, so its order changes for every reader; the result
      // holds itemCount entries, or fewer if the pool is smaller.
      availableObjectDatas.Shuffle();

      return availableObjectDatas
              .Where(item => previousAvailableItems.All(x => x
                  != item))
              .Take(itemCount)
              .ToList();
    }

    private void SetAvailableObjectDatas() {
      availableObjectDatas.Clear();
      // The cast requires the current level to be LevelData; its object list is copied entry by
      // entry into the existing pool list.
      gridObjectsData = (LevelSystem.Instance.CurrentLevel as LevelData).GridObjectsData;
      foreach (var data in gridObjectsData.Objects) {
        availableObjectDatas.Add(data);
      }
    }

    /// <summary>
    /// The layout of the highest board level reached, read from the current level's data.
    /// </summary>
    public BoardObjects GetBoardObjects() {
      // Takes the last entry in list order whose Level is at most the player's level: with boards
      // at levels 1, 3, 5 in that order and player level 4, the level-3 board is returned. Null
      // when none qualifies.
      return (LevelSystem.Instance.CurrentLevel as LevelData).GridObjectsData.boardObjectsList.LastOrDefault(x => x.Level <= level);
    }

    private void IncreaseExperience(float experience) {
      this.experience += experience;
      // The threshold is level times 20: 20 XP at level 1, 40 at level 2. Leveling needs strictly
      // more than the threshold.
      var levelsXP = level * 40 * 0.5f;
      if (this.experience > levelsXP) {
        // Overflow carries into the next level. Example: at level 1 with 70 XP, 50 carries into
        // level 2; 50 exceeds 40, so the recursive call with 0 moves on to level 3 with 10 left.
        var remainingXP = this.experience - levelsXP;
        this.experience = 0;
        var newLevelXP = (level + 1) * 40 * 0.5f;
        level++;
        savedHighestLevelNumber = level - 1;
        PushSuccessLevel();

        this.experience = remainingXP;

        if (remainingXP > newLevelXP) {
          IncreaseExperience(0);
        }
      }
    }

    private void PushSuccessLevel() {
      CumulativeLevelChangeEvent.Create(level);
    }

    /// <summary>
    /// True once the player level exceeds the selected board's Level: with boards up to level 5,
    /// player level 6 gives true and level 5 gives false.
    /// </summary>
    public bool IsLastGridLevelReached => level >
        GetBoardObjects().Level;

    /// <summary>
    /// Claim-order model that ClaimOrderOnboardingModule reads. This game deals no claim orders, so
    /// Orders stays empty.
    /// </summary>
    public enum OrderState { New, Claimed }
    public List<ClaimOrder> Orders { get; } = new();
    public ClaimOrder SelectedOrder { get; set; }
    public int GridWeirdnessLevel { get; set; }
    public int OrderTimeToClaimInMinutes { get; set; }
    public int DesiredLevelToBeUnlocked { get; set; }
    public OrderSystem OrdersGroup => this;

    public void TryLateClaim() {
      // Only a selected order in the New state moves to Claimed; a missing or already claimed
      // selection is left as is.
      if (SelectedOrder != null && SelectedOrder.OrderState == OrderState.New) {
        SelectedOrder.OrderState = OrderState.Claimed;
      }
    }

    public void UpdateClaimedOrdersGrid() {
      // Re-renders the UIs of claimed orders only; the next method re-renders those of all orders.
      foreach (var order in Orders.Where(x => x.OrderState == OrderState.Claimed)) {
        order.OrderUIList.ForEach(x => x.ReRender());
      }
    }

    public void UpdateOrdersGridWithLevelProgression() {
      foreach (var order in Orders) {
        order.OrderUIList.ForEach(x => x.ReRender());
      }
    }
  }
}
