/*
 * Ways to group classes: none, by namespace, by flat namespace, or by AddComponentMenu.
 */
namespace LanroTra.Utility.TypeReferences
{
    public enum ClassGrouping
    {
        None,
        ByNamespace,
        ByNamespaceFlat,
        ByAddComponentMenu
    }
}
