/*
 * Serializable shake-layer settings and a struct of four corner points named for raycast origins.
 */
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public struct ConstantShakeLayer
    {
        /// <summary>
        /// Holds a range edited with a min-max slider limited to 0.001 through 10.
        /// </summary>
        [MinMaxSlider(0.001f, 10)]
        public Vector2 Frequency;
        /// <summary>
        /// Range keeps each amplitude between 0 and 100 in the inspector.
        /// </summary>
        [Range(0, 100)]
        public float AmplitudeHorizontal;
        [Range(0, 100)]
        public float AmplitudeVertical;
        [Range(0, 100)]
        public float AmplitudeDepth;
    }

    public struct RaycastOrigins
    {
        public Vector3 TopRight;
        public Vector3 TopLeft;
        public Vector3 BottomRight;
        public Vector3 BottomLeft;
    }
}
