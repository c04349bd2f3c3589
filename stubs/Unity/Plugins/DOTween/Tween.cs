// Stand-in for DOTween's Tween and Tweener: the timing, delay, loops, easing and callbacks of one tween.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, delayElapsed, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, snapping, started, completed, killed;
        internal TweenCallback onComplete;

        internal abstract void Startup();               // reads the start value when the delay ends
        internal abstract void Apply(float t, int loop); // t is eased progress; loop counts Incremental steps

        public bool IsComplete() => completed;

        // Stops the tween; with complete true it first jumps to its end and fires OnComplete.
        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (!complete || completed) return;
            if (!started) { started = true; Startup(); }
            completed = true;
            Evaluate();
            onComplete?.Invoke();
        }

        // Rewinds to the start value and plays again, with or without the delay.
        public void Restart(bool includeDelay = true)
        {
            if (killed) return;
            elapsed = 0;
            completed = false;
            delayElapsed = includeDelay ? 0 : delay;
            if (started) Evaluate();
        }

        internal void Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            if (duration <= 0 || (loops >= 0 && elapsed >= duration * Math.Max(loops, 1))) completed = true;
            Evaluate();
            if (!completed) return;
            killed = true;
            onComplete?.Invoke();
        }

        void Evaluate()
        {
            bool end = completed || duration <= 0;
            int loop = end ? Math.Max(loops, 1) - 1 : (int)(elapsed / duration);
            float t = end ? 1 : (elapsed - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(Easing.Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
        }
    }

    public abstract class Tweener : Tween
    {
        // With snapStartValue the tween starts again from the target's current value.
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue = false);
    }
}
