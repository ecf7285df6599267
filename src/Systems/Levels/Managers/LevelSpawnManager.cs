/*
 * Spawns and removes a level's grid manager and theme environment. Both prefabs are loaded from
 * Resources by the name of the level's grid manager prefab. Despawn destroys whatever instances
 * the last Spawn recorded.
 */
using LanroTra.Systems.Levels.Data;
using UnityEngine;
namespace LanroTra.Systems.Levels.Managers
{
    public class LevelSpawnManager : LevelDataSpawnController
    {
        private GameObject instantiatedGridManager;
        private GameObject instantiatedThemeEnvironment;



        public override void Spawn(LevelData data)
        {

            // A custom grid theme gives no name, so no grid manager is spawned here.
            string themeName = data.UseCustomGridTheme == false
                ? data.GridManagerPrefab.name
                : null;

            if (themeName != null)
                instantiatedGridManager = Instantiate(Resources.Load($"Prefabs/GridManager/" + themeName)) as GameObject;

            // The environment is loaded by the same theme name; a custom theme has no name, so
            // the level's own environment prefab is used.
            if (data.hasThemeEnvironment)
            {
                instantiatedThemeEnvironment = Instantiate(themeName != null ? Resources.Load($"Prefabs/Environment/" + themeName) : data.ThemeEnvironmentPrefab) as GameObject;
            }

          

        }

        public override void Despawn()
        {
            // Unity's null check also covers instances already destroyed. A second Spawn without a
            // Despawn in between replaces the references and leaves the earlier instances in the
            // scene.
            if (instantiatedGridManager != null)
                Destroy(instantiatedGridManager);

            if (instantiatedThemeEnvironment != null)
                Destroy(instantiatedThemeEnvironment);
        }
    }
}
