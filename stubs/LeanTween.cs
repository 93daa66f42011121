// Stand-in for the LeanTween tweening library, written from the game's calls: alpha, move(X), moveLocal(X/Y),
// scale(X), rotate(Z) with setEase, setDelay and setOnComplete. Tweens run on the engine stand-in's frame
// loop (Host.Step), start from the value the target has when their delay ends, and end exactly on the
// target; a zero-length tween completes on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    linear, easeInOutQuad, easeInCubic, easeInExpo, easeOutExpo, easeInOutExpo, easeInOutCirc, easeOutElastic, easeShake
}

public class LTDescr
{
    internal GameObject target;
    internal float duration, delay, elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Func<float> read;
    internal Action<float> write;
    internal float from, to;
    internal bool started, done;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    private static LTDescr Add(GameObject target, float to, float time, Func<float> read, Action<float> write)
    {
        LTDescr d = new LTDescr { target = target, to = to, duration = time, read = read, write = write };
        tweens.Add(d);
        return d;
    }

    // A vector tween is three float tweens sharing one descriptor: it interpolates a 0..1 progress.
    private static LTDescr AddVector(GameObject target, Vector3 to, float time, Func<Vector3> read, Action<Vector3> write)
    {
        Vector3 start = Vector3.zero;
        return Add(target, 1f, time, () => { start = read(); return 0f; }, p => write(Vector3.LerpUnclamped(start, to, p)));
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, to, time,
            () => { SpriteRenderer r = gameObject.GetComponentInChildren<SpriteRenderer>(); return r == null ? 1f : r.color.a; },
            a => { foreach (SpriteRenderer r in Renderers(gameObject)) r.color = new Color(r.color.r, r.color.g, r.color.b, a); });
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        return Add(rectTransform.gameObject, to, time,
            () => image == null ? 1f : image.color.a,
            a => { if (image != null) image.color = new Color(image.color.r, image.color.g, image.color.b, a); });
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return AddVector(gameObject, to, time, () => gameObject.transform.position, v => gameObject.transform.position = v);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return AddVector(gameObject, to, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, to, time, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, to, time, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, to, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return AddVector(gameObject, to, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, to, time, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z));
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return AddVector(gameObject, to, time, () => gameObject.transform.eulerAngles, v => gameObject.transform.eulerAngles = v);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, to, time, () => t.localEulerAngles.z,
            z => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, z));
    }

    private static IEnumerable<SpriteRenderer> Renderers(GameObject root)
    {
        return Host.Walk(root).Select(g => g.GetComponent<SpriteRenderer>()).Where(r => r != null);
    }

    /// <summary>Advances every tween by one frame; called by the engine stand-in's frame loop.</summary>
    internal static void Step(float deltaTime)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null) { d.done = true; continue; }
            d.elapsed += deltaTime;
            if (d.elapsed < d.delay) continue;
            if (!d.started)
            {
                d.started = true;
                d.from = d.read();
            }
            float t = d.duration <= 0f ? 1f : Mathf.Clamp01((d.elapsed - d.delay) / d.duration);
            d.write(t >= 1f ? d.to : d.from + (d.to - d.from) * Ease(d.ease, t));
            if (t >= 1f)
            {
                d.done = true;
                if (d.onComplete != null) Host.Run(d.onComplete);
            }
        }
        tweens.RemoveAll(d => d.done);
    }

    /// <summary>The easing curves: progress 0..1 to eased progress, 0 at 0 and 1 at 1.</summary>
    internal static float Ease(LeanTweenType type, float t)
    {
        const float p = Mathf.PI;
        switch (type)
        {
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * p / 3f)) + 1f;
            case LeanTweenType.easeShake:
                // Overshoots back and forth around the path, dying out as it reaches the target.
                return t + Mathf.Sin(t * 6f * p) * (1f - t) * 0.5f;
            default: return t;
        }
    }
}
