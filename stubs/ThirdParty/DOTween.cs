// Stands in for DOTween (DG.Tweening): the tweens the game starts, interpolated once a frame by a
// hidden updater behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, InOutSine, Linear }

    public enum LoopType { Yoyo }

    public class Tween
    {
        readonly object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        readonly bool ignoreTimeScale;
        Action<float> apply;
        TweenCallback onComplete;
        Ease ease = Ease.OutQuad;
        float delay, elapsed;
        int loops = 1;
        internal bool killed;

        // begin runs when the tween starts (after its delay): it reads the start value and gives
        // the setter of the eased progress.
        internal Tween(object target, float duration, Func<Action<float>> begin, bool ignoreTimeScale = false)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.ignoreTimeScale = ignoreTimeScale;
            TweenUpdater.Tweens.Add(this);
        }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        // Each loop plays one way; yoyo loops turn back. -1 loops for ever.
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }

        public Tween SetDelay(float delay) { this.delay = delay; return this; }

        internal bool IsOn(object target) { return !killed && ReferenceEquals(this.target, target); }

        // One frame; false once the tween is over.
        internal bool Step()
        {
            if (killed || target is UnityEngine.Object o && o == null)
                return false;
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < delay)
                return true;
            if (apply == null)
                apply = begin();
            float t = elapsed - delay;
            bool end = loops >= 0 && t >= duration * loops;
            float p;
            if (end)
                p = loops % 2 == 0 ? 0f : 1f; // an even count of yoyo loops ends where it began
            else
            {
                int loop = (int)(t / duration);
                p = t / duration - loop;
                // Every odd loop plays backwards whatever loop type SetLoops was given, so any
                // loop count plays as yoyo; DOTween also has Restart and Incremental loops, which
                // play each loop forward.
                if (loop % 2 == 1)
                    p = 1f - p;
            }
            apply(Eased(p));
            // A callback that throws is logged, and the tween still ends.
            if (end && onComplete != null)
            {
                try { onComplete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return !end;
        }

        float Eased(float p)
        {
            if (ease == Ease.InOutSine)
                return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
            return ease == Ease.OutQuad ? p * (2f - p) : p;
        }

        // Exact at both ends.
        internal static float Lerp(float a, float b, float p) { return a * (1f - p) + b * p; }
    }

    // The hidden updater; its tweens die with it when the engine is reset.
    class TweenUpdater : MonoBehaviour
    {
        static TweenUpdater current;
        readonly List<Tween> tweens = new List<Tween>();

        internal static List<Tween> Tweens
        {
            get
            {
                if (current == null)
                    current = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
                return current.tweens;
            }
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (!tween.Step())
                    tween.killed = true;
            tweens.RemoveAll(tween => tween.killed);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(null, delay, () => p => { }, ignoreTimeScale).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.color.a;
                return p => { Color c = target.color; c.a = Tween.Lerp(from, endValue, p); target.color = c; };
            });
        }

        public static Tween DOFade(this Material target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.GetColor("_Color").a;
                return p => { Color c = target.GetColor("_Color"); c.a = Tween.Lerp(from, endValue, p); target.SetColor("_Color", c); };
            });
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Color a = target.color;
                return p => target.color = new Color(Tween.Lerp(a.r, endValue.r, p), Tween.Lerp(a.g, endValue.g, p),
                    Tween.Lerp(a.b, endValue.b, p), Tween.Lerp(a.a, endValue.a, p));
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = from * (1f - p) + endValue * p;
            });
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = from * (1f - p) + endValue * p;
            });
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = Tween.Lerp(from, endValue, p); target.localPosition = v; };
            });
        }

        // Kills the tweens of this target; returns how many.
        public static int DOKill(this Component target)
        {
            int n = 0;
            foreach (Tween tween in TweenUpdater.Tweens)
                if (tween.IsOn(target))
                {
                    tween.killed = true;
                    n++;
                }
            return n;
        }
    }
}
