/*
 * A Unity component base class; subclasses fill it in to spawn and despawn a LevelData.
 */
using UnityEngine;
using LanroTra.Systems.Levels.Data;

namespace LanroTra.Systems.Levels.Managers
{
    public abstract class LevelDataSpawnController : MonoBehaviour, ISpawnManager<LevelData>
    {
        public abstract void Spawn(LevelData data);

        public abstract void Despawn();
    }
}
