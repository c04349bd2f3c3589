// Stand-in for DOTween's ease curves: the standard curves, mapping 0..1 time to eased progress.
using System;

namespace DG.Tweening
{
    internal static class Easing
    {
        const float Back = 1.70158f, PI = (float)Math.PI;

        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                // Unset always means OutQuad here. Real DOTween uses DOTween.defaultEaseType,
                // which starts as OutQuad but can be changed.
                case Ease.Unset: return Evaluate(Ease.OutQuad, t);
                case Ease.InSine: return 1 - Cos(t * PI / 2);
                case Ease.OutSine: return Sin(t * PI / 2);
                case Ease.InOutSine: return -(Cos(PI * t) - 1) / 2;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0 ? 0 : Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return t < 0.5f ? Pow(2, 20 * t - 10) / 2 : (2 - Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Sqrt(1 - t * t);
                case Ease.OutCirc: return Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - Sqrt(1 - 4 * t * t)) / 2 : (Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
                case Ease.InElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return -Pow(2, 10 * t - 10) * Sin((10 * t - 10.75f) * 2 * PI / 3);
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return Pow(2, -10 * t) * Sin((10 * t - 0.75f) * 2 * PI / 3) + 1;
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    float s = Sin((20 * t - 11.125f) * 2 * PI / 4.5f);
                    return t < 0.5f ? -Pow(2, 20 * t - 10) * s / 2 : Pow(2, -20 * t + 10) * s / 2 + 1;
                case Ease.InBack: return (Back + 1) * t * t * t - Back * t * t;
                case Ease.OutBack: { float u = t - 1; return 1 + (Back + 1) * u * u * u + Back * u * u; }
                case Ease.InOutBack:
                {
                    float c = Back * 1.525f, u = 2 * t;
                    return t < 0.5f ? u * u * ((c + 1) * u - c) / 2 : ((u - 2) * (u - 2) * ((c + 1) * (u - 2) + c) + 2) / 2;
                }
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default: return t; // Linear, Flash variants and INTERNAL_* move linearly here
            }
        }

        static float In(float t, int p) => Pow(t, p);
        static float Out(float t, int p) => 1 - Pow(1 - t, p);
        static float InOut(float t, int p) => t < 0.5f ? Pow(2, p - 1) * Pow(t, p) : 1 - Pow(2 - 2 * t, p) / 2;

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }

        static float Pow(float a, float b) => (float)Math.Pow(a, b);
        static float Sin(float a) => (float)Math.Sin(a);
        static float Cos(float a) => (float)Math.Cos(a);
        static float Sqrt(float a) => (float)Math.Sqrt(Math.Max(0, a));
    }
}
