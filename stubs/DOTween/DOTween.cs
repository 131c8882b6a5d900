// Stand-in for DOTween (DG.Tweening): a small working replacement with the two Transform shortcuts
// the scripts call. Tweens run on the engine's frames from one kept object, as DOTween's own does.
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
    }

    public static class ShortcutExtensions
    {
        /// <summary>Takes localScale evenly to endValue on every axis over duration.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            var to = new Vector3(endValue, endValue, endValue);
            return DOTweenComponent.Add(target, duration, t => target.localScale = Vector3.Lerp(from, to, t));
        }

        /// <summary>Moves the position by random offsets within strength about vibrato times a second,
        /// smaller towards the end if fadeOut, and puts it back where it was at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var home = target.position;
            int shakes = Math.Max(1, (int)(duration * vibrato)), done = 0;
            return DOTweenComponent.Add(target, duration, t =>
            {
                if (t >= 1) { target.position = home; return; }
                if ((int)(t * shakes) < done) return;
                done++;
                float scale = fadeOut ? 1 - t : 1;
                target.position = home + new Vector3(Random.Range(-1f, 1f) * strength.x * scale,
                    Random.Range(-1f, 1f) * strength.y * scale, Random.Range(-1f, 1f) * strength.z * scale);
            });
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                if (tween.target != null) tween.apply(t);
                if (t >= 1 || tween.target == null) tweens.Remove(tween);
            }
        }
    }
}
