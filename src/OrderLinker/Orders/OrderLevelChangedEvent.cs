/*
 * Carries whether the last level was reached and the list of newly added items; Create fills a new
 * instance and sends it through SendEvent in one call.
 */
using System.Collections.Generic;
using LanroTra.OrderLinker.Grids;
using LanroTra.Systems.EventSystem;
using Sirenix.OdinInspector;

namespace LanroTra.OrderLinker.Orders {
  public class OrderLevelChangedEvent : CustomEvent {
    public bool IsLastLevelReached { get; private set; }
    public List<ObjectData> NewlyAddedItems { get; private set; }

    public static void Create(bool isLastLevelReached,
        List<ObjectData> newlyAddedItems) {
      OrderLevelChangedEvent data = new();
      data.IsLastLevelReached = isLastLevelReached;
      data.NewlyAddedItems = newlyAddedItems;
      SendEvent(data);
    }
  }
}
