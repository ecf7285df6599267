/*
 * Spawns feedback popups from pooled prefabs onto a canvas, defaulting to the static main canvas,
 * and starts their appearance, returning them typed so the caller can set values before they
 * appear next frame.
 */
using System.Collections.Generic;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using Lean.Pool;
using UnityEngine;

namespace LanroTra.Systems.Feedback
{
  [DisallowMultipleComponent]
  public class FeedbackSystem : BaseSystem<FeedbackSystem>
  {
    [SerializeField] private List<BaseFeedback> feedbackPrefabs;
    
    private Canvas canvas;
    public Canvas Canvas => WindowSystem.Instance.Get<StaticMainCanvas>().Canvas;

    public T Create<T>(Canvas canvas = default, IFeedback prefab = default) where T : IFeedback
    {
      if (canvas == default)
        canvas = Canvas;
      
      if (prefab == default)
      {
        var typeString = typeof(T).ToString();
        // Matches by full runtime type name, so T must be the exact prefab class; a base class or
        // interface as T finds no subclass prefab.
        var matchingPrefab = feedbackPrefabs.Find(x => x.GetType().ToString() == typeString);
        var feedback = LeanPool.Spawn(matchingPrefab, canvas.transform);

        return (T)WindowFeedback(feedback);
      }

      // A supplied prefab must be a BaseFeedback and the spawned object castable to T, or the
      // casts throw.
      return (T)WindowFeedback(LeanPool.Spawn((BaseFeedback)prefab, canvas.transform));

      IFeedback WindowFeedback(IFeedback spawned)
      {
        if (spawned is BaseFeedback)
          ((BaseFeedback)spawned).TransitFocusWindow(true);

        return spawned;
      }
    }
  }
}
