/*
 * Asset type for bonus levels; it picks the bonus level controller.
 */
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = "BonusLevelData", menuName = "ScriptableObject/Levels/BonusLevelData")]
    public class BonusLevelData : BaseLevel
    {
    }
}
