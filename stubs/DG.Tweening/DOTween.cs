// Stands in for DOTween (DG.Tweening): a small working tween engine for Transform moves, run each frame by a hidden updater object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuint }

    public abstract class Tween
    {
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
    }

    /// <summary>Moves a transform from its position at creation to the end value over the duration.</summary>
    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Vector3 start, end;
        readonly bool xOnly;
        readonly float duration;
        float elapsed;

        internal Tweener(Transform target, Vector3 end, bool xOnly, float duration)
        {
            this.target = target;
            this.start = target.position;
            this.end = end;
            this.xOnly = xOnly;
            this.duration = duration;
        }

        /// <summary>Advances by dt seconds; returns true once the tween is finished (or dropped).</summary>
        internal bool Step(float dt)
        {
            if (target == null) return true; // its object was destroyed: dropped without OnComplete
            elapsed += dt;
            float t = duration <= 0 || elapsed >= duration ? 1f : elapsed / duration;
            float k = t >= 1f ? 1f : ease == Ease.OutQuint ? 1f - Pow5(1f - t) : t;
            Vector3 p = target.position;
            p.x = start.x + (end.x - start.x) * k;
            if (!xOnly)
            {
                p.y = start.y + (end.y - start.y) * k;
                p.z = start.z + (end.z - start.z) * k;
            }
            if (t >= 1f)
            {
                p.x = end.x; // lands exactly on the end value
                if (!xOnly) { p.y = end.y; p.z = end.z; }
            }
            target.position = p;
            if (t < 1f) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        static float Pow5(float v) { return v * v * v * v * v; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTweenUpdater.Add(new Tweener(target, endValue, false, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTweenUpdater.Add(new Tweener(target, new Vector3(endValue, 0f, 0f), true, duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>The hidden "[DOTween]" object: holds the running tweens and advances them each frame.</summary>
    internal class DOTweenUpdater : MonoBehaviour
    {
        static DOTweenUpdater instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener tween)
        {
            if (instance == null) // none yet, or destroyed (a scene reset)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenUpdater>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            // A copy: OnComplete may start new tweens, which first move next frame.
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Step(dt)) tweens.Remove(tween);
            }
        }
    }
}
