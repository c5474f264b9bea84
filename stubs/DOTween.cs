/*
 * Small working replacement for the tween library DOTween (namespace DG.Tweening), which no package
 * registry here serves: the two shortcuts that the scripts call, and OnComplete. A tween takes its
 * value from where it stands to the end, evenly, over that many seconds of frame time; the
 * engine's frames advance it, and its callback runs once when it arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal static readonly List<Tween> Running = new List<Tween>();
        readonly float duration;
        readonly Action<float> apply;
        double elapsed;
        Action complete;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Running.Add(this);
        }

        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        internal static void Advance(float seconds)
        {
            foreach (Tween tween in Running.ToArray())
            {
                tween.elapsed += seconds;
                float done = (float)Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(done);
                if (done >= 1)
                {
                    Running.Remove(tween);
                    tween.complete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return new Tween(duration, done => target.localPosition.x = start + (endValue - start) * done);
        }

        public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tween(duration, done => target.color = new Color(start.r + (endValue.r - start.r) * done,
                start.g + (endValue.g - start.g) * done, start.b + (endValue.b - start.b) * done, start.a + (endValue.a - start.a) * done));
        }
    }
}
