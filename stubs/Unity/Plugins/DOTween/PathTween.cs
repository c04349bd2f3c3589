// Stand-in for DOTween's path tweens: a Catmull-Rom or straight path sampled into even-speed steps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class PathTween : Tweener
    {
        readonly Transform m_Transform;
        readonly Vector3[] m_Waypoints;
        readonly int m_Resolution; // samples per segment; 1 draws straight lines
        readonly List<Vector3> m_Points = new List<Vector3>();
        readonly List<float> m_Lengths = new List<float>(); // distance along the path to each point

        public PathTween(Transform transform, Vector3[] waypoints, float duration, int resolution)
        {
            m_Transform = transform; m_Waypoints = (Vector3[])waypoints.Clone(); m_Resolution = resolution;
            this.duration = duration;
            DOTween.Add(this);
        }

        internal override void Startup() => Build(m_Transform.localPosition);

        void Build(Vector3 start)
        {
            var nodes = new List<Vector3> { start };
            nodes.AddRange(m_Waypoints);
            m_Points.Clear(); m_Lengths.Clear();
            m_Points.Add(start); m_Lengths.Add(0);
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, nodes.Count - 1)];
                for (int j = 1; j <= m_Resolution; j++)
                {
                    float t = (float)j / m_Resolution;
                    Vector3 p = m_Resolution == 1 ? p2 : CatmullRom(p0, p1, p2, p3, t);
                    m_Lengths.Add(m_Lengths[m_Lengths.Count - 1] + (p - m_Points[m_Points.Count - 1]).magnitude);
                    m_Points.Add(p);
                }
            }
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));

        internal override void Apply(float t, int loop)
        {
            float total = m_Lengths[m_Lengths.Count - 1], at = Mathf.Clamp01(t) * total;
            if (total <= 0) { m_Transform.localPosition = m_Points[m_Points.Count - 1]; return; }
            int i = 1;
            while (i < m_Points.Count - 1 && m_Lengths[i] < at) i++;
            float span = m_Lengths[i] - m_Lengths[i - 1];
            m_Transform.localPosition = Vector3.Lerp(m_Points[i - 1], m_Points[i], span <= 0 ? 1 : (at - m_Lengths[i - 1]) / span);
        }

        // Moves the last waypoint; with snapStartValue the path starts again from the current position.
        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue = false)
        {
            if (killed || m_Waypoints.Length == 0) return this;
            m_Waypoints[m_Waypoints.Length - 1] = (Vector3)newEndValue;
            if (snapStartValue || started) { Build(snapStartValue ? m_Transform.localPosition : m_Points[0]); started = true; }
            return this;
        }
    }
}
