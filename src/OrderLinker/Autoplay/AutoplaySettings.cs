/*
 * ScriptableObject asset, created from the editor's asset menu, holding autoplay tuning: a
 * thinking duration, a per-connect duration, a move ease, and scale, duration and ease values for
 * hand move-down and move-up steps.
 */
using DG.Tweening;
using UnityEngine;

namespace LanroTra.OrderLinker.Autoplay
{
    [CreateAssetMenu(fileName = "AutoplaySettings", menuName = "ScriptableObject/AutoplaySettings")]
    public class AutoplaySettings : ScriptableObject
    {
        public bool enableScaleAnimation = true; 
        
        public float thinkingDuration;
        public float eachConnectDuration;
        
        public Ease moveEase;
    
        public float handMoveDownScale;
        public float handMoveDownDuration;
        public Ease handMoveDownEase;
        
        public float handMoveUpDuration;
        public float normalScale = 1;
        public Ease handMoveUpEase;
    }
}
