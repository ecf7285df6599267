/*
 * An interface with no members, so implementing it requires nothing.
 */
namespace LanroTra.Systems.Tutorial
{
    public interface IHandTutorial
    {
    }
}
