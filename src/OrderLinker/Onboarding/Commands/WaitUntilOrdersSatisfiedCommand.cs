/*
 * Onboarding step that ends after two orders are satisfied: each collected grid object makes it
 * ask OrderSystem to check and collect a satisfied order, counting the true results.
 */
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public class WaitUntilOrdersSatisfiedCommand : IOnboardingCommand
    {
        private OrderSystem _orderSystem;
        private int _orderSatisfyCount = 0;
        private bool _ordersSatisfied = false;
        
        public async UniTask Execute()
        {
            // Read when the step runs rather than when it is built.
            _orderSystem = OrderSystem.Instance;
            EventManager.RegisterHandler<GridObjectCollectEvent>(OnGridObjectCollected);
            await UniTask.WaitUntil(() => _ordersSatisfied);
            EventManager.UnregisterHandler<GridObjectCollectEvent>(OnGridObjectCollected);
        }

        private void OnGridObjectCollected(GridObjectCollectEvent data)
        {
            if (_orderSystem.CheckAndCollectOrderIfSatisfied())
            {
                _orderSatisfyCount++;
                // Collections that satisfy no order add nothing; e.g. results true, false, true
                // complete the step on the third event.
                if (_orderSatisfyCount >= 2)
                {
                    _ordersSatisfied = true;
                }
            }
        }
    }
}
