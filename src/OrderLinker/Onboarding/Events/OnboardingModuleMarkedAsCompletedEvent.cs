/*
 * Event carrying the save id of an onboarding module that has finished; the base module sends it
 * after its command loop ends, and only Create can set the id.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Onboarding.Events
{
    public class OnboardingModuleMarkedAsCompletedEvent : CustomEvent
    {
        private string _onboardingModuleId;

        public string OnboardingModuleId
        {
            get => _onboardingModuleId;
            private set => _onboardingModuleId = value;
        }
        
        public static OnboardingModuleMarkedAsCompletedEvent Create(string moduleId)
        {
            return new OnboardingModuleMarkedAsCompletedEvent { OnboardingModuleId = moduleId };
        }
    }
}
