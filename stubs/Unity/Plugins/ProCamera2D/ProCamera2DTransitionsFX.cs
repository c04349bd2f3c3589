// Stand-in for ProCamera2D's ProCamera2DTransitionsFX: no screen effect, it logs the transition and animates Step.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        public static ProCamera2DTransitionsFX Instance;

        public float DurationEnter = 0.5f, DurationExit = 0.5f;
        public float Step;      // how much of the screen is covered: 0 clear, 1 covered
        public string Current;  // "Enter" or "Exit" while one runs, else null

        float m_From, m_To, m_Duration, m_Time;

        void Awake() { Instance = this; }

        void OnDestroy() { if (Instance == this) Instance = null; }

        // Enter uncovers the screen, Exit covers it.
        public void TransitionEnter() => Begin("Enter", 1, 0, DurationEnter);

        public void TransitionExit() => Begin("Exit", 0, 1, DurationExit);

        void Begin(string name, float from, float to, float duration)
        {
            Debug.Log("ProCamera2DTransitionsFX: Transition" + name);
            Current = name; m_From = from; m_To = to; m_Duration = duration; m_Time = 0;
            Step = from;
        }

        void Update()
        {
            if (Current == null) return;
            m_Time += Time.deltaTime;
            float t = m_Duration <= 0 ? 1 : Mathf.Clamp01(m_Time / m_Duration);
            Step = m_From + (m_To - m_From) * t;
            if (t >= 1) Current = null;
        }
    }
}
