using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.Systems.BaseSystem;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Debug.Visualize;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using LanroTra.Systems.Wallet;
using LanroTra.UI.Footer.Events;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace LanroTra.OrderLinker.Orders {
  /// <summary>
  /// Holds saved player progress: level, experience and collected piece counts. It also holds the
  /// current coin and XP multipliers and the pool of pieces that orders can use.
  /// </summary>
  public class OrderSystem : BaseSystem<OrderSystem> {
    private GridObjectsData gridObjectsData;
    public UnityAction ResetDataAction;
    public float Exp => experience;
    [SavedAs("OrderSystem.Experience")] private float experience;
    public int Level => level;
    [SavedAs("OrderSystem.Level")] private int level = 1;
    [SavedAs("OrderSystem.CollectedGridObjectTypeCounts")]
    public List<CollectedGridObjectCount> collectedGridObjects = new();
    [SavedAs("OrderSystem.SavedHighestLevelNumber")]
    private int savedHighestLevelNumber;
    public bool IsReady { get; private set; }

    private UpgradeSystem _upgradeSystem;

    private UpgradeSystem UpgradeSystem
    {
      get
      {
        return _upgradeSystem;
      }
    }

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

    /// <summary>
    /// Multipliers are restored from PlayerPrefs only when the upgrade flag is 1. Otherwise they
    /// keep their current values, which start at 1.
    /// </summary>
    private void RegisterEvents() {
      if (PlayerPrefs.GetInt("is_upgrade_started") == 1){
      _currentXpMultiplier = PlayerPrefs.GetFloat("upgrade_xp_multiplier");
      _currentCurrencyMultiplier =
      PlayerPrefs.GetFloat("upgrade_currency_multiplier");}

      // Unsubscribing before subscribing keeps exactly one ResetData handler across repeated
      // enables.
      ResetDataAction -= ResetData;
      ResetDataAction += ResetData;

      LevelUnloadedEvent.Event.RemoveListener(OnLevelUnloadedEvent);
      LevelUnloadedEvent.Event.AddListener(OnLevelUnloadedEvent);

      LevelLoadedEvent.Event.RemoveListener(OnLevelLoadedEvent);
      LevelLoadedEvent.Event.AddListener(OnLevelLoadedEvent);

      OrderCompleteEvent.Event.RemoveListener(OnOrderCompleteEvent);
      OrderCompleteEvent.Event.AddListener(OnOrderCompleteEvent);

      GridObjectCollectEvent.Event.RemoveListener(OnGridObjectCollectEvent);
      GridObjectCollectEvent.Event.AddListener(OnGridObjectCollectEvent);

      UserGainCoinMultiplierEvent.Event.RemoveListener(OnUserGainCoinMultiplier);
      UserGainCoinMultiplierEvent.Event.AddListener(OnUserGainCoinMultiplier);

      UserLostCoinMultiplierEvent.Event.RemoveListener(OnUserLostCoinMultiplier);
      UserLostCoinMultiplierEvent.Event.AddListener(OnUserLostCoinMultiplier);

      UserGainXpMultiplierEvent.Event.RemoveListener(OnUserGainXpMultiplier);
      UserGainXpMultiplierEvent.Event.AddListener(OnUserGainXpMultiplier);

      UserLostXpMultiplierEvent.Event.RemoveListener(OnUserLostXpMultiplier);
      UserLostXpMultiplierEvent.Event.AddListener(OnUserLostXpMultiplier);
    }  

    private void UnregisterEvents() {
      ResetDataAction -= ResetData;

      LevelUnloadedEvent.Event.RemoveListener(OnLevelUnloadedEvent);

      LevelLoadedEvent.Event.RemoveListener(OnLevelLoadedEvent);

      OrderCompleteEvent.Event.RemoveListener(OnOrderCompleteEvent);

      GridObjectCollectEvent.Event.RemoveListener(OnGridObjectCollectEvent);

      UserGainCoinMultiplierEvent.Event.RemoveListener(OnUserGainCoinMultiplier);

      UserLostCoinMultiplierEvent.Event.RemoveListener(OnUserLostCoinMultiplier);

      UserGainXpMultiplierEvent.Event.RemoveListener(OnUserGainXpMultiplier);

      UserLostXpMultiplierEvent.Event.RemoveListener(OnUserLostXpMultiplier);


    }


    /// <summary>
    /// A multiplier of exactly 1 means none is active, so the first gain replaces it and later
    /// gains add to it. For example, 1 then +2 gives 2, and a further +0.5 gives 2.5. Zero or
    /// negative gains are ignored.
    /// </summary>
    private void OnUserGainCoinMultiplier(UserGainCoinMultiplierEvent data) {
      if (data.AddingMultiplier > 0) {
        if (_currentCurrencyMultiplier == 1)
          _currentCurrencyMultiplier = data.AddingMultiplier;
      else
          _currentCurrencyMultiplier += data.AddingMultiplier;
      }

      Debug.LogError($"::OrderSystem::  CurrentCurrencyMultiplier:{CurrentCurrencyMultiplier}");

    }

    /// <summary>
    /// Any loss drops straight to 1, however many gains were stacked.
    /// </summary>
    private void OnUserLostCoinMultiplier(UserLostCoinMultiplierEvent data) {
      _currentCurrencyMultiplier = 1;
      Debug.LogError($"::OrderSystem::  CurrentCurrencyMultiplier:{CurrentCurrencyMultiplier}");

    }
    
    private void OnUserGainXpMultiplier(UserGainXpMultiplierEvent data) {
      if (data.AddingMultiplier > 0) 
      {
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
      SetAvailableObjectDatas();
    }

    [SerializeField] private CurrencyData currencyData;

    /// <summary>
    /// IsReady stays false until the next LevelLoadedEvent. Progress returns to level 1 with 0
    /// experience, a wallet of 200 and a stock of 15 Banana and 25 Muscle.
    /// </summary>
    private void ResetData() {
      IsReady = false;

      if (PlayerPrefs.GetInt("is_upgrade_started") == 1) {  
      _currentXpMultiplier = PlayerPrefs.GetFloat("upgrade_xp_multiplier");
      _currentCurrencyMultiplier = PlayerPrefs.GetFloat("upgrade_currency_multiplier");}


      availableObjectDatas.Clear();
      level = 1;
      experience = 0;
      collectedGridObjects.Clear();

      var wallet = WalletSystem.Instance;
      wallet.Reset();
      wallet.Deposit(currencyData, 200);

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
      // Old orders are destroyed before the grid resets. The level is generated before grids are
      // created, and new orders are forced last, once the new board exists.
      OrderCreator.Instance.DestroyCurrentOrders();
      GridCreator.Instance.ResetGridObjectWillBeSpawned();
      GridCreator.Instance.Reset();
      LevelGenerator.Instance.GenerateLevel();
      GridCreator.Instance.CreateGrids();
      OrderCreator.Instance.CreateOrders(force: true);
    }

    /// <summary>
    /// Refreshes the piece pool from the newly loaded board.
    /// </summary>
    private void OnLevelLoadedEvent(LevelLoadedEvent e) {
      IsReady = true;
      SetAvailableObjectDatas();
    }

    /// <summary>
    /// Collected pieces are spent before experience is added. The logged item is the type of the
    /// order's first item.
    /// </summary>
    private void OnOrderCompleteEvent(OrderCompleteEvent e) {
      SpendCollectedObjectsForOrder(e.order);
      IncreaseExperience(e.experience);
    var gridObjectType = e.order.orderItems.First().ItemType;
    EventLogger.Instance.LogEvent("linker_level","level_progress","objective_completed",movement:Level,item_collected:(int)gridObjectType);
    }

    /// <summary>
    /// Subtracts each order item's count from the matching collected entry.
    /// </summary>
    private void SpendCollectedObjectsForOrder(Order order) {
      foreach (var orderItem in order.orderItems) {
        var collectedGridObject = collectedGridObjects.Find(
            x => x.gridObjectType == orderItem.ItemType);
        collectedGridObject.count -= orderItem.Count;
      }
    }

    /// <summary>
    /// A type that has never been collected reports 0.
    /// </summary>
    public int GetCollectedObjectCount(GridObjectType gridObjectType) {
      var collectedGridObjectCount =
          collectedGridObjects.FirstOrDefault(x => x.gridObjectType == gridObjectType);
      if (collectedGridObjectCount == null) {
        return 0;
      }

      return collectedGridObjectCount.count;
    }

    /// <summary>
    /// Creates a zero entry on the first collection of a type, then increments it. The coin spawn
    /// receives the new running count, and the change event reports a delta of 1.
    /// </summary>
    private void OnGridObjectCollectEvent(GridObjectCollectEvent data) {
      CollectedGridObjectCount collectedGridObjectCount =
          collectedGridObjects.Find(x => x.gridObjectType ==
          data.gridObjectType);
      if (collectedGridObjectCount == null) {
        collectedGridObjectCount = new CollectedGridObjectCount() {
          gridObjectType = data.gridObjectType,
          count = 0,
        };
        collectedGridObjects.Add(collectedGridObjectCount);
      }

      collectedGridObjectCount.count++;
      CurrencySpawner.Instance.SpawnCoin(collectedGridObjectCount.count);
      CollectedObjectsChangeEvent.Create(data.gridObjectType, 1);
    }

    /// <summary>
    /// The upper bound of the integer Random.Range is exclusive, so the index is always valid. The
    /// pool must not be empty.
    /// </summary>
    public ObjectData GetRandomObjectData() {
      var randomIndex = Random.Range(0, availableObjectDatas.Count);
      return availableObjectDatas[randomIndex];
    }

    public ObjectData GetObjectDataByType(
        GridObjectType gridObjectType) {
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

    /// <summary>
    /// Shuffles the shared pool in place, so every caller sees the new order. Returns at most
    /// itemCount pieces, or fewer if the pool is smaller.
    /// </summary>
    public List<ObjectData> GetRandomObjectDatas(int itemCount) {
      List<ObjectData> previousAvailableItems = new();
      availableObjectDatas.Shuffle();

      List<ObjectData> allItems =
          availableObjectDatas
              .Where(item => previousAvailableItems.All(x => x
                  != item))
              .Take(itemCount)
              .ToList();
      return allItems;
    }

    /// <summary>
    /// Rebuilds the pool from scratch from the current board's object data.
    /// </summary>
    private void SetAvailableObjectDatas() {
      availableObjectDatas.Clear();
      gridObjectsData = GridSystem.Instance.CurrentBoardObjects.gridObjectsData;
      foreach (var data in gridObjectsData.gridObjectDatas) {
        availableObjectDatas.Add(data);
      }
    }

    public BoardObjects GetBoardObjects() {
      var currentBoardObjects = GridSystem.Instance.CurrentBoardObjects;
      return currentBoardObjects;
    }

    /// <summary>
    /// The threshold is level * 20, so level 1 needs more than 20 and level 2 needs more than 40. A
    /// level is only gained when experience strictly exceeds the threshold. Example: at level 1,
    /// gaining 70 leaves 50, which reaches level 2. Since 50 &gt; 40, it recurses and reaches level
    /// 3 with 10 left.
    /// </summary>
    private void IncreaseExperience(float experience) {
      this.experience += experience;
      var levelsXP = level * 40 * 0.5f;
      if (this.experience > levelsXP) {
        var remainingXP = this.experience - levelsXP;
        this.experience = 0;
        var newLevelXP = (level + 1) * 40 * 0.5f;
        level++;
        // Records the level just finished, one below the new level.
        savedHighestLevelNumber = level - 1;
        PushSuccessLevel();

        this.experience = remainingXP;

        if (remainingXP > newLevelXP) {
          IncreaseExperience(0);
        }
      }
    }

    /// <summary>
    /// True once the player level is past the current board's level.
    /// </summary>
    public bool IsLastGridLevelReached => level >
        GridSystem.Instance.CurrentBoardObjects.level;
  }
}
