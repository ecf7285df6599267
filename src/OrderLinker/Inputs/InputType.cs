/*
 * Input phases Down, Executing and Up, with explicit values 0 to 2.
 */
using LanroTra.OrderLinker.Grids;
using UnityEngine;

namespace LanroTra.OrderLinker.Inputs
{
    public enum InputType
    {
        Down = 0,
        Executing = 1,
        Up = 2
    }
}
