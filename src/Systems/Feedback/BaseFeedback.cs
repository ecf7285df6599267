/*
 * Short-lived pooled UI popup that scales in, moves to a screen position, optionally spins, drifts
 * by an offset and then disappears. Callers set the public properties after spawning; they are
 * read when the window appears one frame after focus. SetDefaults restores them on Initialize and
 * on every later pool spawn, undoing what a previous use or a subclass changed. All tween and wait
 * times are fractions of Duration.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.Windows;
using LanroTra.Utility.Extentions;
using Lean.Pool;
using UnityEngine;

namespace LanroTra.Systems.Feedback
{
  public partial class BaseFeedback : BaseWindow, IFeedback, IPoolable
  {
    [SerializeField] protected RectTransform content;

    private float duration;
    private float scale;
    private float rotationAngle;
    private int rotationRepeat;
    private Vector3 appearPosition;
    private Vector2 appearAncPosition;
    private Vector2 disappearAncOffset;
    private bool hasFadeOffDisappear;
    protected bool isInitialized;
    public float Duration { get => duration; set => duration = value; }
    public float Scale { get => scale; set => scale = value; }
    public float RotationAngle { get => rotationAngle; set => rotationAngle = value; }
    public int RotationRepeat { get => rotationRepeat; set => rotationRepeat = value; }
    public Vector3 AppearPosition { get => appearPosition; set => appearPosition = value; }
    public Vector2 DisappearAncOffset { get => disappearAncOffset; set => disappearAncOffset = value; }
    public bool HasFadeOffDisappear { get => hasFadeOffDisappear; set => hasFadeOffDisappear = value; }
    /// <summary>
    /// Computed from the last converted appear position plus the current offset.
    /// </summary>
    private Vector2 disappearAncPosition => appearAncPosition + DisappearAncOffset;

    protected override void Initialize()
    {
      base.Initialize();

      SetDefaults();
    }

    protected virtual void SetDefaults()
    {
      Duration = 1;
      Scale = 1;
      RotationAngle = 0;
      RotationRepeat = 0;
      AppearPosition = Vector3.zero;
      DisappearAncOffset = Vector2.zero;
      HasFadeOffDisappear = true;

      isInitialized = true;
    }

    protected override void OnPreAppear()
    {
      SetAppearPosition();
      
      content.localScale = Vector3.zero;
      content.rotation = Quaternion.Euler(0, 0, 0);
    }

    private void SetAppearPosition()
    {
      // Converts the world-style AppearPosition with the extension into the anchored position the
      // move tween targets.
      appearAncPosition = AppearPosition.ToScreenAnchoredPosition();
    }

    protected override IEnumerator AppearProgress()
    {
      content.DOScale(Scale, Duration/4)
        .SetEase(Ease.OutSine);

      content.DOAnchorPos(appearAncPosition, Duration/4)
        .SetEase(Ease.OutSine);
      
      // Example: RotationAngle 8 with RotationRepeat 1 is odd, so rotation = -8 - 2 = -10 and the
      // z target below is 8/4 * -10 = -20 degrees; with the default RotationAngle 0 the target
      // stays 0.
      var rotation = RotationRepeat % 2 == 0
        ? RotationAngle * RotationRepeat + RotationAngle / 4
        : -RotationAngle * RotationRepeat - RotationAngle / 4;

      content.DORotate(new Vector3(0, 0, RotationAngle / 4 * rotation), Duration / 4)
          .SetLoops(RotationRepeat, LoopType.Restart)
          .SetEase(Ease.Linear);
          
      // With Duration 1: scale and move take 0.25 s, this waits 0.5 s, the drift takes 0.25 s, the
      // next wait is 0.125 s with fade or 0.25 s without, then 0.5 s more before the disappear
      // coroutine.
      yield return new WaitForSeconds(Duration/4 * 2);
      
      content.DOAnchorPos(disappearAncPosition, Duration/4)
        .SetEase(Ease.OutSine);
      
      if (HasFadeOffDisappear)
        yield return new WaitForSeconds(Duration/4 - Duration/8);
      else
        yield return new WaitForSeconds(Duration/4);

      yield return new WaitForSeconds(Duration - Duration/4 * 2);
      yield return DisAppearCoroutine(null, null, false);
    }

    protected override void OnAppearingComplete()
    {
      Disappear();
    }

    /// <summary>
    /// Pooled feedbacks never pass through WindowSystem.Add, so each focus initializes first;
    /// Appear waits a frame so values set after Create reach OnPreAppear.
    /// </summary>
    public void TransitFocusWindow(bool focus)
    {
      ForceInitialize();

      if (focus)
        StartCoroutine(AppearNextFrame());
      else
        Disappear();
    }

    private IEnumerator AppearNextFrame()
    {
      yield return null;
      Appear();
    }

    /// <summary>
    /// The first spawn comes before Initialize, which runs SetDefaults itself; later spawns reset
    /// values a previous use left behind.
    /// </summary>
    public void OnSpawn()
    {
      if (!isInitialized)
        return;
      
      SetDefaults();
    }

    public void OnDespawn()
    {
      
    }
  }
}
