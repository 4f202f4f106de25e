// Stand-in for DOTween (DG.Tweening): tweens advance with the engine stand-in's frames (linear easing),
// set the exact end value at the end, then run OnKill. Only the members the game calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { InBack, OutBack, OutExpo }

    public delegate void TweenCallback();

    /// <summary>
    /// Progress moves by one fixed Time.deltaTime per Engine.Step, and there are no Play, Pause,
    /// delays or loops here, unlike DOTween's Tweener.
    /// </summary>
    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> start;
        Action<float> apply;
        TweenCallback onKill;
        float elapsed;
        bool killed;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            this.target = target; this.duration = duration; this.start = start;
            Engine.AddTicker(Tick);
        }

        bool Tick()
        {
            if (killed) return false;
            if (target == null) { killed = true; return false; }
            apply ??= start();
            elapsed += Time.deltaTime;
            if (elapsed < duration) { apply(elapsed / duration); return true; }
            Complete();
            return false;
        }

        /// <summary>
        /// The ease is ignored, so every tween runs linearly, whereas DOTween shapes progress by
        /// the chosen curve, such as the overshoot of OutBack.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;
        public Tweener OnKill(TweenCallback action) { onKill = action; return this; }

        public void Complete()
        {
            if (killed) return;
            apply ??= start();
            apply(1);
            Kill();
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { Complete(); return; }
            killed = true;
            onKill?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float p) => a * (1 - p) + b * p;
        static Vector3 L(Vector3 a, Vector3 b, float p) => new Vector3(L(a.x, b.x, p), L(a.y, b.y, p), L(a.z, b.z, p));
        static Color L(Color a, Color b, float p) => new Color(L(a.r, b.r, p), L(a.g, b.g, p), L(a.b, b.b, p), L(a.a, b.a, p));

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d) =>
            new Tweener(t, d, () => { var s = t.localPosition; return p => t.localPosition = L(s, end, p); });
        public static Tweener DOLocalMoveX(this Transform t, float end, float d) =>
            new Tweener(t, d, () => { var s = t.localPosition.x; return p => { var v = t.localPosition; v.x = L(s, end, p); t.localPosition = v; }; });
        public static Tweener DOLocalMoveY(this Transform t, float end, float d) =>
            new Tweener(t, d, () => { var s = t.localPosition.y; return p => { var v = t.localPosition; v.y = L(s, end, p); t.localPosition = v; }; });
        /// <summary>
        /// The Euler angles read back from localRotation are lerped one component at a time, which
        /// can turn the long way round where DOTween's default rotate mode takes the shortest.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d) =>
            new Tweener(t, d, () => { var s = t.localRotation.eulerAngles; return p => { var v = L(s, end, p); t.localRotation = Quaternion.Euler(v.x, v.y, v.z); }; });
        public static Tweener DOScale(this Transform t, Vector3 end, float d) =>
            new Tweener(t, d, () => { var s = t.localScale; return p => t.localScale = L(s, end, p); });
        public static Tweener DOScale(this Transform t, float end, float d) => t.DOScale(new Vector3(end, end, end), d);

        public static Tweener DOColor(this Graphic g, Color end, float d) =>
            new Tweener(g, d, () => { var s = g.color; return p => g.color = L(s, end, p); });
        public static Tweener DOFade(this Graphic g, float end, float d) =>
            new Tweener(g, d, () => { var s = g.color.a; return p => { var c = g.color; c.a = L(s, end, p); g.color = c; }; });
        public static Tweener DOFade(this SpriteRenderer r, float end, float d) =>
            new Tweener(r, d, () => { var s = r.color.a; return p => { var c = r.color; c.a = L(s, end, p); r.color = c; }; });
        public static Tweener DOText(this Text t, string end, float d) =>
            new Tweener(t, d, () => p => t.text = end.Substring(0, (int)(end.Length * p)));
    }
}
