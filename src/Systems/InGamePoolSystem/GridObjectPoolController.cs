/*
 * Spawns GridObject instances under this controller and plays two shared particle systems at given
 * positions, one right away and one after a delay. Its Despawn skips LeanPool: objects are
 * unparented, untracked and deactivated.
 */
using System.Collections;
using UnityEngine;
using LanroTra.OrderLinker.Grids;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class GridObjectPoolController : BaseInGamePoolController<GridObject>
    {
        [SerializeField] GridObject gridObjectPrefab;
        [SerializeField] ParticleSystem placingJellyLinkableParticle;
        [SerializeField] ParticleSystem moveToCollectParticle;

        public GridObject GetGridObject(Vector3 position)
        {
            GridObject spawnedObject = Spawn(gridObjectPrefab, position, Quaternion.identity);

            // SetParent keeps the world position, so the object stays where Spawn placed it.
            spawnedObject.transform.SetParent(transform);
            return spawnedObject;
        }

        public void PlayPlacingJellyLinkableParticle(Vector3 position)
        {
            // One shared system: a new call moves and restarts it at the new position.
            placingJellyLinkableParticle.transform.position = position;
            placingJellyLinkableParticle.Play();
        }

        public void PlayMoveToCollectParticle(Vector3 position, float delay, ObjectData objectData)
        {
            StartCoroutine(PlayParticleDelayed(moveToCollectParticle, position, delay));
        }

        private IEnumerator PlayParticleDelayed(ParticleSystem particle, Vector3 position, float delay)
        {
            // Unity coroutine on this component; the wait uses scaled game time.
            yield return new WaitForSeconds(delay);
            particle.transform.position = position;
            particle.Play();
        }

        public override void Despawn(GridObject instance)
        {
            instance.transform.SetParent(null);
            spawnedObjects.Remove(instance);
            instance.gameObject.SetActive(false);
        }
    }
}
