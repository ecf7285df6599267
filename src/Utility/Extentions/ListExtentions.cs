/*
 * Helpers for lists and arrays: random picks (which can report the index or skip excluded
 * indexes), removing a random item, despawning pooled components, shallow and deep copies,
 * shuffling, round-robin splitting and removing the last item. Randomness comes from
 * UnityEngine.Random, whose int Range excludes its upper bound, so each drawn index falls in
 * 0..Count-1. Clone, DeepClone and Shuffled return new lists. Shuffle, GetRandomAndRemove and
 * RemoveLast change the list they are given.
 */
using System.Collections.Generic;
using Lean.Pool;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LanroTra.Utility.Extentions
{
    public static class ListExtentions
    {
        public static T GetRandom<T>(this List<T> list)
        {
            // On an empty list Range(0, 0) returns 0, so the indexer throws.
            return list[Random.Range(0, list.Count)];
        }
        
        public static T GetRandom<T>(this List<T> list, out int? index)
        {
            index = Random.Range(0, list.Count);
            
            return list[index.Value];
        }
        
        public static T GetRandom<T>(this T[] array)
        {
            return array[Random.Range(0, array.Length)];
        }
        
        public static T GetRandom<T>(this T[] array, out int? index)
        {
            index = Random.Range(0, array.Length);
            
            return array[index.Value];
        }
        
        public static T GetRandom<T>(this List<T> list, List<int> notIncludedIndexes)
        {
            int index = Random.Range(0, list.Count);
            
            // Draws again until the index is not in notIncludedIndexes, so at least one index must
            // stay allowed for the loop to end.
            while (notIncludedIndexes.Contains(index))
            {
                index = Random.Range(0, list.Count);    
            }
            
            return list[index];
        }
        
        public static T GetRandom<T>(this List<T> list, List<int> notIncludedIndexes, out int? index)
        {
            index = Random.Range(0, list.Count);
            
            // Uses the same rejection loop as above and also reports the accepted index through
            // index.
            while (notIncludedIndexes.Contains(index.Value))
            {
                index = Random.Range(0, list.Count);    
            }
            
            return list[index.Value];
        }
        
        public static T GetRandomAndRemove<T>(this List<T> list)
        {
            // Picks and removes in one step, so repeated calls draw without replacement until the
            // list is empty.
            var index = Random.Range(0, list.Count);
            var value = list[index];
            
            list.RemoveAt(index);
            
            return value;
        }

        public static void DespawnCachedList<T>(this List<T> list) where T : Component
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var cachedScript = list[i];
                
                // Each item's GameObject goes back to the Lean pool, but the list keeps its
                // entries; clearing it is up to the caller.
                LeanPool.Despawn(cachedScript.gameObject);
            }
        }

        public static List<T> Clone<T>(this List<T> list)
        {
            var copiedList = new List<T>();
            
            // Copies only the references, so items of reference type are shared with the source
            // list.
            copiedList.AddRange(list);

            return copiedList;
        }
        
        public static T[] Clone<T>(this T[] array)
        {
            var copiedList = new T[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                copiedList[i] = array[i];
            }
            
            return copiedList;
        }

        public static List<T> DeepClone<T>(this List<T> list) where T : System.ICloneable
        {
            var copiedList = new List<T>();
            
            foreach (var item in list)
            {
                // Each Clone result is cast back to T, so Clone must return a T or the cast
                // throws.
                copiedList.Add((T)item.Clone());
            }

            return copiedList;
        }

        /// <summary>
        /// Fisher-Yates, in place.
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                // j is drawn from 0..i inclusive because the int Range upper bound is exclusive.
                int j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
        }

        public static List<T> Shuffled<T>(this List<T> list)
        {
            // Shuffles a copy so the source list keeps its order.
            var copy = list.Clone();
            copy.Shuffle();
            return copy;
        }

        /// <summary>
        /// Exactly parts groups; item i goes into group i % parts.
        /// </summary>
        public static List<List<T>> Split<T>(this List<T> list, int parts)
        {
            var groups = new List<List<T>>();
            for (int i = 0; i < parts; i++)
            {
                groups.Add(new List<T>());
            }

            for (int i = 0; i < list.Count; i++)
            {
                // For example, 5 items split into 2 parts puts indexes 0, 2 and 4 in group 0 and 1
                // and 3 in group 1; parts of 0 with any item makes i % 0 throw.
                groups[i % parts].Add(list[i]);
            }

            return groups;
        }

        /// <summary>
        /// Throws on an empty list because index -1 is out of range.
        /// </summary>
        public static void RemoveLast<T>(this List<T> list) => list.RemoveAt(list.Count - 1);
    }
}
