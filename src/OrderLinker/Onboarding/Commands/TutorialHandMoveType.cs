/*
 * Enumerates tutorial hand movement patterns for onboarding.
 */
using DG.Tweening;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands.Base;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding.Commands
{
    public enum TutorialHandMoveType
    {
        Horizontal = 0,
        Vertical = 1,
        Mix = 2,
        /// <summary>
        /// Members from here on have no explicit value and continue from Mix: Single is 3,
        /// StartToEnd 4, up to BetweenCells at 8.
        /// </summary>
        Single,
        StartToEnd,
        StartToEndObstacle,
        Sequence,
        SequenceBetweenStartEnd,
        BetweenCells
    }
}
