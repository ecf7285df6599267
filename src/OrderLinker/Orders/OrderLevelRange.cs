/*
 * Serializable settings for a min-to-max level span: order and special order count ranges, and a
 * special order frequency defaulting to 1.
 */
using System;
using UnityEngine;

namespace LanroTra.OrderLinker.Orders
{
    [Serializable]
    public class OrderLevelRange
    {
        public int minLevel;
        public int maxLevel;
        public Vector2Int orderCountRange;
        public Vector2Int specialOrderCountRange;
        public float specialOrderFrequency = 1;
    }
}
