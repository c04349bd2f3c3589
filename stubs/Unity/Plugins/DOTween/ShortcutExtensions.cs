// Stand-in for DOTween's shortcut extensions: tweens on transforms, canvas groups and graphics.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Kills every tween whose target is this object; returns how many.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);

        public static TweenerCore<Vector3> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tween = DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration).SetTarget(target);
            if (mode == RotateMode.Fast)
            {
                // Each axis turns the short way round: the angle difference is wrapped into -180..180.
                tween.lerp = (a, b, t) => a + new Vector3(Wrap(b.x - a.x), Wrap(b.y - a.y), Wrap(b.z - a.z)) * t;
            }
            return tween;
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration).SetTarget(target);

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(() => target.color.a, v => { Color c = target.color; c.a = v; target.color = c; }, endValue, duration).SetTarget(target);

        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration).SetOptions(snapping).SetTarget(target);

        // Moves only y; x stays whatever it is while the tween runs.
        public static TweenerCore<float> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.anchoredPosition.y,
                       v => { Vector2 p = target.anchoredPosition; p.y = v; target.anchoredPosition = p; },
                       endValue, duration).SetOptions(snapping).SetTarget(target);

        // Moves localPosition from where it is when the tween starts through every waypoint, at an even speed.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
                                          PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            new PathTween(target, path, duration, pathType == PathType.CatmullRom ? Math.Max(resolution, 1) : 1).SetTarget(target);
    }
}
