// Stand-in for the DOTween tweening library (DG.Tweening), written from the game's calls: CanvasGroup and
// SpriteRenderer fades, Transform scale and local move, SetDelay, OnComplete, and sequences with
// AppendInterval, Append and SetLoops(-1 = forever). Runs on the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, delay, position;
        internal Func<float, float> ease = t => t * (2f - t);
        internal Action capture;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool captured, killed;

        internal virtual float Length { get { return delay + duration; } }

        internal virtual void Goto(float time)
        {
            position = time;
            if (time < delay) return;
            if (!captured) { captured = true; if (capture != null) capture(); }
            float t = duration <= 0f ? 1f : Mathf.Clamp01((time - delay) / duration);
            if (apply != null) apply(t >= 1f ? 1f : ease(t));
        }

        internal virtual bool Advance(float deltaTime)
        {
            Goto(position + deltaTime);
            if (position < Length) return false;
            if (onComplete != null) Host.Run(() => onComplete());
            return true;
        }

        public Tween SetDelay(float seconds) { delay = seconds; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private float length;
        private int loops = 1, loopsDone;

        internal override float Length { get { return delay + length; } }

        public Sequence AppendInterval(float interval) { length += interval; return this; }
        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add(new KeyValuePair<float, Tween>(length, tween));
            length += tween.Length;
            return this;
        }
        public Sequence SetLoops(int count) { loops = count; return this; }

        /// <summary>
        /// Nested tweens are only moved with Goto, never Advance, so in this stub their own
        /// OnComplete callbacks never run inside a sequence; in DOTween they fire.
        /// </summary>
        internal override void Goto(float time)
        {
            position = time;
            foreach (KeyValuePair<float, Tween> item in items)
                if (time - delay >= item.Key) item.Value.Goto(time - delay - item.Key);
        }

        internal override bool Advance(float deltaTime)
        {
            Goto(position + deltaTime);
            if (position < Length) return false;
            if (loops < 0 || ++loopsDone < loops)
            {
                foreach (KeyValuePair<float, Tween> item in items) item.Value.Goto(0f);
                position = delay;
                return false;
            }
            if (onComplete != null) Host.Run(() => onComplete());
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        /// <summary>Kills every tween without running its callbacks.</summary>
        public static void Clear(bool destroy = false)
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }

        internal static Tweener To(Func<float> read, Action<float> write, float to, float duration)
        {
            float from = 0f;
            Tweener t = new Tweener { duration = duration };
            t.capture = () => from = read();
            t.apply = p => write(from + (to - from) * p);
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && t.Advance(deltaTime)) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            // In this stub all three axes start from the current x scale, so a non-uniform scale
            // jumps to uniform on the first step; DOTween's DOScale(float) tweens each axis from
            // its own value.
            return DOTween.To(() => target.localScale.x, s => target.localScale = new Vector3(s, s, s), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            Tweener t = DOTween.To(() => 0f, p => target.localPosition = Vector3.LerpUnclamped(from, endValue, p), 1f, duration);
            Action read = t.capture;
            t.capture = () => { read(); from = target.localPosition; };
            return t;
        }
    }
}
