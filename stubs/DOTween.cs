// Stand-in for the DOTween asset (DG.Tweening): each tween moves its value from where it is to the
// end value over the duration, on the engine's frames, across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has three easing curves, while DOTween's Ease offers many more, Linear among them.
    /// </summary>
    public enum Ease { OutQuad, OutBack, InBack }

    public delegate void TweenCallback();

    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<float[]> get;
        readonly Action<float[]> set;
        readonly float[] end;
        readonly float duration;
        float[] start;
        float delay, elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, Func<float[]> get, Action<float[]> set, float[] end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        // False once the tween has ended or its target is gone.
        internal bool Step(float deltaTime)
        {
            if (!target) return false;
            delay -= deltaTime;
            if (delay > 0) return true;
            elapsed += Math.Min(-delay, deltaTime);
            delay = 0;
            if (start == null) start = get();
            float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            float k = Curve(t);
            float[] value = new float[end.Length];
            for (int i = 0; i < end.Length; i++) value[i] = start[i] + (end[i] - start[i]) * k;
            set(value);
            if (t < 1f) return true;
            onComplete?.Invoke();
            return false;
        }

        float Curve(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
            case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
            case Ease.InBack: return c3 * t * t * t - c1 * t * t;
            default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Step(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.Step(deltaTime)) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.alpha }, v => target.alpha = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.color.r, target.color.g, target.color.b, target.color.a },
                v => target.color = new Color(v[0], v[1], v[2], v[3]), new[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.localScale.x, target.localScale.y, target.localScale.z },
                v => target.localScale = new Vector3(v[0], v[1], v[2]), new[] { endValue.x, endValue.y, endValue.z }, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, () => new[] { target.anchoredPosition.x, target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(v[0], v[1]), new[] { endValue.x, endValue.y }, duration);
        }
    }
}
