// Stands in for DOTween (DG.Tweening): DOMove, DOPunchScale, SetEase and DOTween.Sequence. Tweens start on
// the next frame from the value they find then and run over the engine's frames (Time.deltaTime), driven by
// a hidden "[DOTween]" object kept across scenes (made again when EngineHost.Reset destroyed it); a tween
// whose target is destroyed is dropped, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutCirc } // OutQuad is DOTween's default ease

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float duration, elapsed;
        internal bool started;
        internal abstract bool TargetGone { get; }
        internal virtual void Begin() { }
        internal abstract void Apply(float t);

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Transform, Vector3> get;
        readonly Action<Transform, Vector3> set;
        readonly Func<Vector3, float, Vector3> at;
        Vector3 start;

        internal Tweener(Transform target, float duration, Func<Transform, Vector3> get, Action<Transform, Vector3> set, Func<Vector3, float, Vector3> at)
        {
            this.target = target; this.duration = duration; this.get = get; this.set = set; this.at = at;
        }

        internal override bool TargetGone => target == null;
        internal override void Begin() => start = get(target);
        internal override void Apply(float t) => set(target, at(start, t));
    }

    public sealed class Sequence : Tween
    {
        internal override bool TargetGone => false;
        internal override void Apply(float t) { }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                running.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            running.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (var tween in running.ToArray())
            {
                if (tween.TargetGone) { running.Remove(tween); continue; }
                if (!tween.started) { tween.started = true; tween.Begin(); }
                else tween.elapsed += dt;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.Apply(tween.Eased(t));
                if (t >= 1) running.Remove(tween);
            }
        }
    }

    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Step(Time.deltaTime);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, duration, tr => tr.position, (tr, v) => tr.position = v,
                (from, t) => from + (endValue - from) * t));

        // Swings the scale towards start + punch and back, 10 swings a second fading out, ending at the start.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration)
        {
            int swings = Math.Max(2, (int)(10 * duration));
            return DOTween.Add(new Tweener(target, duration, tr => tr.localScale, (tr, v) => tr.localScale = v,
                (from, t) => from + punch * (float)((1 - t) * Math.Sin(t * Math.PI * swings))));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }
}
