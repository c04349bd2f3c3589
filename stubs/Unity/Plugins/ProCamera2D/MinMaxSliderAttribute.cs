// Stand-in for ProCamera2D's MinMaxSliderAttribute: the limits of a Vector2 min/max slider, data only.
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class MinMaxSliderAttribute : Attribute
    {
        public readonly float Min, Max;
        public MinMaxSliderAttribute(float min, float max) { Min = min; Max = max; }
    }
}
