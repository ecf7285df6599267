/*
 * Short onboarding sequence that disables every grid cell (applyForAllCells defaults to true),
 * waits a quarter of a second and then shows the linking hand. Saved progress counts over these
 * three commands only.
 */
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.OrderLinker.Orders;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Modules
{
    public class LinkingOnboardingModule : Base.BaseOnboardingModule
    {
        public override string OnboardingSaveIdKey => nameof(LinkingOnboardingModule).GetHashCode().ToString();
        
        protected sealed override void CreateCommands()
        {
            {
                _commands.Add(new ChangeGridInteractionCommand(false));
                _commands.Add(new WaitForTimeSpanCommand(0.25f));
                _commands.Add(new ShowLinkingHandCommand());
            }
        }
    }
}
