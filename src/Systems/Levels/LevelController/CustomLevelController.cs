/*
 * Adds nothing to DefaultLevelController; exact-type lookups still tell them apart.
 */
using LanroTra.Systems.Levels.Data;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
    public class CustomLevelController:DefaultLevelController
    {
       


    }
}
