// Stand-in for ProCamera2D's ProCamera2DCinematics: moves this camera through a list of targets in turn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CinematicTarget
    {
        public Transform TargetTransform;
        public float EaseInDuration = 1f;
        public float HoldDuration = 1f;
    }

    public class ProCamera2DCinematics : MonoBehaviour
    {
        public List<CinematicTarget> CinematicTargets = new List<CinematicTarget>();

        public bool IsPlaying { get; private set; }

        Vector3 m_StartPosition, m_From; // where Play began, and where the current move began
        int m_Index;
        float m_Time;                    // seconds since the current target's move began

        public void Play()
        {
            if (IsPlaying) return;
            IsPlaying = true;
            m_StartPosition = transform.position;
            GoTo(0);
        }

        // Ends at once and puts the camera back where Play found it.
        public void Stop()
        {
            if (!IsPlaying) return;
            IsPlaying = false;
            transform.position = m_StartPosition;
        }

        public void GoToNextTarget()
        {
            if (IsPlaying) GoTo(m_Index + 1);
        }

        void GoTo(int index)
        {
            m_Index = index;
            m_Time = 0;
            m_From = transform.position;
            if (m_Index >= CinematicTargets.Count) Stop();
        }

        void Update()
        {
            if (!IsPlaying) return;
            CinematicTarget target = CinematicTargets[m_Index];
            if (target == null || target.TargetTransform == null) { GoTo(m_Index + 1); return; }
            m_Time += Time.deltaTime;
            // Eases in and out on x and y; the camera keeps its own depth.
            float t = target.EaseInDuration <= 0 ? 1 : Mathf.Clamp01(m_Time / target.EaseInDuration);
            t = t * t * (3 - 2 * t);
            Vector3 to = target.TargetTransform.position;
            to.z = m_From.z;
            transform.position = Vector3.Lerp(m_From, to, t);
            if (m_Time >= target.EaseInDuration + target.HoldDuration) GoTo(m_Index + 1);
        }
    }
}
