/*
 * Static settings keep their language defaults until something writes them. A separate constant
 * holds the waypoint tag text.
 */
using UnityEngine;

namespace LanroTra.Systems.Informant
{
    public enum DebuggingMethod { LOG_VERBOSE, SPLITTER_LEVEL }

    /// <summary>
    /// Shared game variables read by the ready state.
    /// </summary>
    public static class _GameVariables
    {
        public static bool EnableRandomLevels;
        /// <summary>
        /// Starts as an empty array rather than null, so Length and loops work before any waypoints
        /// are assigned.
        /// </summary>
        public static Transform[] Waypoints = new Transform[0];
        public static DebuggingMethod DebuggingMethod;
        public static int LevelSplitChoice;
    }
}

namespace LanroTra.Systems.Waypoints
{
    public static class WaypointTag
    {
        public const string WAYPOINT = "Waypoint";
    }
}
