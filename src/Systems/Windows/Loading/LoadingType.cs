/*
 * Loading transition kinds; None is 0 and is the default for LoadScene.
 */
namespace LanroTra.Systems.Windows.Loading
{
    public enum LoadingType
    {
        None,
        InAndOut,
        InOnly,
        OutOnly,
        Classic,
        Lucky,
        First,
        OnlyDailyActivity
    }
}
