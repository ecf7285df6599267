/*
 * Contract for an onboarding step run asynchronously, returning a UniTask from Execute.
 */
using Cysharp.Threading.Tasks;

namespace LanroTra.OrderLinker.Onboarding.Commands.Base
{
    public interface IOnboardingCommand
    {
        UniTask Execute();
    }
}
