using UnityEngine;
using UnityEngine.Events;

namespace BraraNex
{
    /// <summary>
    /// Counts a number up (or down) over a number of frames, one step per Update.
    /// </summary>
    public class MNumberEffect : MonoBehaviour
    {
        // True while counting.
        public bool isRun;
        // The number reached so far, as text.
        public string current;

        private int m_From, m_Add, m_Step, m_Steps;
        private UnityAction m_OnDone;

        /// <summary>
        /// Starts counting from `from` to `from + add` over `steps` frames (at least one), then
        /// calls onDone. A new call replaces a running count.
        /// </summary>
        public void UpdateNum(int from, int add, UnityAction onDone, int steps)
        {
            m_From   = from;
            m_Add    = add;
            m_Step   = 0;
            m_Steps  = System.Math.Max(1, steps);
            m_OnDone = onDone;
            current  = from.ToString();
            isRun    = true;
        }

        private void Update()
        {
            if (!isRun)
                return;
            m_Step++;
            current = (m_From + (long)m_Add * m_Step / m_Steps).ToString();
            if (m_Step < m_Steps)
                return;
            isRun = false;
            UnityAction done = m_OnDone;
            m_OnDone = null;
            done?.Invoke();
        }
    }
}
