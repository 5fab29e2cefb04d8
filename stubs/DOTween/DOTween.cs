// Stand-in for DOTween (DG.Tweening): tweens and sequences that a hidden "[DOTween]" object
// advances each frame by Time.deltaTime. A tween takes its start value on its first step, eases
// to its end value, runs OnUpdate each step and OnComplete at the end, then is killed unless
// auto-kill is off. Tweens whose target object is destroyed are killed, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InCubic, InOutElastic }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        internal object target;
        internal float duration;
        internal float position;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool started;
        internal bool complete;
        internal bool killed;
        internal Sequence sequenceParent;

        /// <summary>Takes the start values from the target.</summary>
        internal virtual void Startup() { }
        /// <summary>Sets the target to the value at this eased progress.</summary>
        internal abstract void Apply(float t);

        /// <summary>Moves the tween to a time, firing OnUpdate and, at the end, OnComplete.</summary>
        internal void Goto(float to)
        {
            if (!started) { started = true; Startup(); }
            position = Mathf.Min(to, duration);
            Apply(Eval(easeType, duration > 0f ? position / duration : 1f));
            if (onUpdate != null) onUpdate();
            if (position < duration || complete) return;
            complete = true;
            isPlaying = false;
            if (onComplete != null) onComplete();
            if (autoKill && sequenceParent == null) DoKill(false);
        }

        internal virtual void DoKill(bool completeFirst)
        {
            if (killed) return;
            if (completeFirst && !complete) Goto(duration);
            killed = true;
            DOTween.tweens.Remove(this);
        }

        internal void Rewind()
        {
            position = 0f;
            complete = false;
            if (started) Apply(Eval(easeType, 0f));
        }

        static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.InOutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    const float p = 0.45f, s = p / 4f;
                    t = t * 2f - 1f;
                    float wave = Mathf.Sin((t - s) * (2f * Mathf.PI) / p);
                    return t < 0f ? -0.5f * Mathf.Pow(2f, 10f * t) * wave : 0.5f * Mathf.Pow(2f, -10f * t) * wave + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Sets a new start value and rewinds the tween.</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
        /// <summary>Sets a new end value; with snapStartValue the start becomes the current value.</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
    }

    /// <summary>A tween of one value read and written through a getter and a setter.</summary>
    sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T startValue, endValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup() { startValue = getter(); }
        internal override void Apply(float t) { setter(lerp(startValue, endValue, t)); }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            started = true;
            startValue = (T)newStartValue;
            if (newDuration > 0f) duration = newDuration;
            Rewind();
            return this;
        }

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            endValue = (T)newEndValue;
            if (snapStartValue) { started = true; startValue = getter(); }
            Rewind();
            return this;
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float lastPosition = -1f;

        internal Sequence() { easeType = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            t.sequenceParent = this;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Mathf.Max(duration, at + t.duration);
        }
        internal void AddCallback(float at, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(at, callback));
            duration = Mathf.Max(duration, at);
        }

        internal override void Apply(float t)
        {
            float now = t * duration;
            if (now < lastPosition) lastPosition = -1f;
            foreach (KeyValuePair<float, Tween> item in items.ToArray())
                if (now >= item.Key && !item.Value.killed && !item.Value.complete) item.Value.Goto(now - item.Key);
            foreach (KeyValuePair<float, TweenCallback> cb in callbacks.ToArray())
                if (cb.Key > lastPosition && cb.Key <= now) cb.Value();
            lastPosition = now;
        }

        internal override void DoKill(bool completeFirst)
        {
            base.DoKill(completeFirst);
            foreach (KeyValuePair<float, Tween> item in items) item.Value.killed = true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        /// <summary>Runs the tween from the next frame on, creating the updater object if needed.</summary>
        internal static T Play<T>(T t, object target) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            t.target = target;
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !t.isPlaying || t.sequenceParent != null) continue;
                if (t.target is UnityEngine.Object && (UnityEngine.Object)t.target == null) { t.DoKill(false); continue; }
                t.Goto(t.position + dt);
            }
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.sequenceParent == null && ReferenceEquals(t.target, target)) { action(t); count++; }
            return count;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return Vector3.LerpUnclamped(a, b, t); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new ValueTweener<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped), null);
        }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Play(new ValueTweener<Color>(getter, setter, endValue, duration, (a, b, t) =>
                new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)), null);
        }
        /// <summary>Tweens only the alpha of a colour.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Play(new ValueTweener<Color>(getter, setter, new Color(0f, 0f, 0f, endValue), duration, (a, b, t) =>
                new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t)), null);
        }
        public static Sequence Sequence() { return Play(new Sequence(), null); }
    }

    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        /// <summary>Sets the object that DOKill and DORestart find this tween by.</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.AddCallback(atPosition, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t.DoKill(complete); }
        /// <summary>Rewinds the tween and plays it again (not once killed).</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t.killed) return;
            t.Rewind();
            t.isPlaying = true;
        }
        public static T Pause<T>(this T t) where T : Tween { t.isPlaying = false; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new ValueTweener<Vector3>(() => target.localScale, x => target.localScale = x, endValue, duration, DOTween.Lerp), target);
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Play(new ValueTweener<Vector3>(() => target.position, x => target.position = snapping
                ? new Vector3(Mathf.Round(x.x), Mathf.Round(x.y), Mathf.Round(x.z)) : x, endValue, duration, DOTween.Lerp), target);
        }
        /// <summary>Shakes the rotation by up to strength degrees, fading out, and ends where it began.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.Play(new ValueTweener<Vector3>(() => target.localEulerAngles, x => target.localEulerAngles = x, strength, duration, (start, str, t) =>
            {
                if (t >= 1f) return start;
                float fade = fadeOut ? 1f - t : 1f;
                return start + Vector3.Scale(str, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * fade;
            }), target);
        }
        /// <summary>Kills the tweens of this target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.ForTarget(target, t => t.Kill(complete));
        }
        /// <summary>Restarts the tweens of this target; returns how many.</summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            return DOTween.ForTarget(target, t => t.Restart(includeDelay));
        }
    }
}
