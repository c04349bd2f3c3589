// Stand-in for DOTween's chained settings; each returns the same tween so chains keep their type.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops; t.loopType = loopType; return t;
        }

        // true runs the tween on unscaled time, so it keeps moving while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        // Replaces any earlier completion callback.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // snapping rounds the tweened value to whole numbers.
        public static T SetOptions<T>(this T t, bool snapping) where T : Tweener { t.snapping = snapping; return t; }
    }
}
