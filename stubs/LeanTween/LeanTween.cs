// Stand-in for LeanTween (global namespace): LTDescr and the LeanMove/LeanScale Transform extensions, linear over engine time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal Transform trans;
    internal bool isMove;
    internal Vector3 from, to;
    internal float time, passed;
    internal bool started;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    internal Vector3 Value
    {
        get => isMove ? trans.position : trans.localScale;
        set { if (isMove) trans.position = value; else trans.localScale = value; }
    }
}

public static class LeanTweenExt
{
    /// <summary>Moves the world position.</summary>
    public static LTDescr LeanMove(this Transform transform, Vector3 to, float time) => LeanTweenRunner.Push(transform, true, to, time);

    public static LTDescr LeanScale(this Transform transform, Vector3 to, float time) => LeanTweenRunner.Push(transform, false, to, time);
}

/// <summary>LeanTween's update loop: tweens start at the next frame's update; one with no duration ends at once.</summary>
internal static class LeanTweenRunner
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTweenRunner()
    {
        EngineHost.AddTicker(Tick);
        EngineHost.OnReset(tweens.Clear);
    }

    internal static LTDescr Push(Transform transform, bool isMove, Vector3 to, float time)
    {
        var d = new LTDescr { trans = transform, isMove = isMove, to = to, time = time };
        if (time <= 0f)
        {
            d.started = true;
            d.Value = to;
        }
        tweens.Add(d);
        return d;
    }

    private static void Tick()
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.trans == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (!d.started)
            {
                d.started = true;
                d.from = d.Value;
            }
            d.passed += Time.deltaTime;
            // Every tween here runs linearly from the value read at its first tick, whereas real
            // LeanTween applies whatever easing is set through LTDescr's ease setters, which this
            // stub does not offer.
            float ratio = d.time > 0f && d.passed < d.time - 1e-5f ? d.passed / d.time : 1f;
            d.Value = Vector3.LerpUnclamped(d.from, d.to, ratio);
            if (ratio < 1f) continue;
            tweens.Remove(d);
            try
            {
                d.onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (EngineHost.ThrowExceptions) throw;
            }
        }
    }
}
