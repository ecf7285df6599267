/*
 * Rebuilds the shared waypoint array when the game-ready state starts. After the first frame ends,
 * it turns random levels off, clears the existing waypoints and waits a frame. It then scans every
 * object tagged as a waypoint holder and copies the waypointPath of each child level controller
 * into _GameVariables.Waypoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.Informant;
using LanroTra.Systems.Levels.LevelController;
using LanroTra.Systems.Waypoints;
using LanroTra.Systems.Windows;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    public partial class GameReadyState : BaseGameState
    {
        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            _GameVariables.EnableRandomLevels = false;
            Debug.Log("Enable Random levels " + _GameVariables.EnableRandomLevels);
            Array.Clear(_GameVariables.Waypoints);
            yield return null;
            var levels = GameObject.FindGameObjectsWithTag(WaypointTag.WAYPOINT);
            if (_GameVariables.DebuggingMethod == DebuggingMethod.LOG_VERBOSE)
            {
                Debug.Log("<color=red>GENERATED WAYPOINTS</color>" + levels.Length);
            }
            foreach (var level in levels)
            {
                int childCount = level.transform.childCount;
                if (_GameVariables.DebuggingMethod == DebuggingMethod.LOG_VERBOSE)
                {
                    Debug.Log("<color=red>Waypoint of level:</color>" + level.name + ", " + level.transform.childCount);
                }
                for (int i = 0; i < childCount; i++)
                {
                    if (level.transform.GetChild(i).TryGetComponent<BaseLevelController>(out BaseLevelController waypointScript))
                    {
                        // A new array is allocated for each controller found, so only the path of
                        // the last controller found in the scan remains.
                        _GameVariables.Waypoints = new Transform[waypointScript.levelData.waypointPath.Count];
                        waypointScript.levelData.waypointPath.CopyTo(_GameVariables.Waypoints);
                    }
                    else
                    {
                        if (_GameVariables.DebuggingMethod == DebuggingMethod.LOG_VERBOSE)
                        {
                            Debug.Log("<color=red>Can't get script on index</color>" + i);
                        }
                        continue;
                    }
                    // Together with the loop's own increment, this steps i by two after a hit, so
                    // the child right after a controller is not examined. A child without a
                    // controller advances i by one.
                    i++;
                    if (i == childCount)
                    {
                        break;
                    }
                }
            }
        }
    }
}
