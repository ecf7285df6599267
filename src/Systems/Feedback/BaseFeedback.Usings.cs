using DG.Tweening;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Windows;
using Lean.Pool;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace LanroTra.Systems.Feedback
{
    public partial class BaseFeedback : BaseWindow, IFeedback, IPoolable
  {
  
  }
}
