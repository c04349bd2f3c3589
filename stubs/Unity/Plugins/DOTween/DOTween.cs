// Stand-in for DOTween's DOTween class: runs every tween on the frame loop and creates value tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween()
        {
            Player.onFrame += Update;
            Player.onReset += s_Tweens.Clear;
        }

        internal static void Add(Tween tween) => s_Tweens.Add(tween);

        // Tweens advance in creation order; ones created during this update wait for the next frame.
        static void Update()
        {
            int count = s_Tweens.Count;
            for (int i = 0; i < count && i < s_Tweens.Count; i++)
            {
                Tween tween = s_Tweens[i];
                if (!tween.killed) tween.Advance(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            s_Tweens.RemoveAll(t => t.killed);
        }

        internal static int Kill(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, target)) continue;
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, v => (float)Math.Round(v));

        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t,
                v => new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)));

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        /// <summary>
        /// This Vector3 overload is internal in this stub, while the real DOTween.To overload for
        /// Vector3 is public and can be called from outside the plugin.
        /// </summary>
        internal static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
    }
}
