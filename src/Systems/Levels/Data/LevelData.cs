/*
 * Level configuration asset made from the asset menu: grid and theme prefabs, flags, a dependent
 * level ID, required currency, stage name, end sprite and the grid objects data, with no logic of
 * its own.
 */
using UnityEngine;
using LanroTra.Systems.Levels.Data;
using LanroTra.OrderLinker.Grids;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = "LevelData", menuName = "ScriptableObject/Levels/LevelData")]
    public class LevelData : BaseLevel
    {
        public GameObject GridManagerPrefab;
        public bool UseCustomGridTheme;
        public bool hasThemeEnvironment;
        public int DependentGameLevelID;
        public int RequiredCurrency;
        public GameObject ThemeEnvironmentPrefab;
        public string StageName;
        public Sprite levelEndSprite;
        [Space(10)]
        public GridObjectsData GridObjectsData;
    }
}
