// Stand-in for DOTween's DG.Tweening.Core: a tweener moving one value through a getter and setter.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    public class TweenerCore<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T startValue, endValue;
        internal Func<T, T, float, T> lerp; // unclamped, so Incremental loops extend past the end
        internal Func<T, T> snap;           // rounds the value when SetOptions(true) asked for it

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T> snap = null)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            this.lerp = lerp; this.snap = snap;
            DOTween.Add(this);
        }

        internal override void Startup() => startValue = getter();

        internal override void Apply(float t, int loop)
        {
            T value = lerp(startValue, endValue, loop + t);
            setter(snapping && snap != null ? snap(value) : value);
        }

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue = false)
        {
            if (killed) return this;
            endValue = (T)newEndValue;
            if (snapStartValue) { startValue = getter(); started = true; }
            return this;
        }
    }
}
