// Stand-in for Unity's coroutine scheduler: Coroutine and the yield instructions it waits on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Unity's WaitForSecondsRealtime derives from CustomYieldInstruction, not from
    /// YieldInstruction as it does here.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_Until;
        int m_Frame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Root = routine; m_Stack.Push(routine); }

        internal bool Ready => m_Wait switch
        {
            WaitForSeconds _ => Time.time >= m_Until,
            WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= m_Until,
            Coroutine c => c.m_Done,
            _ => Time.frameCount > m_Frame,
        };

        // Advances until the routine yields something to wait on, or ends.
        internal void Resume()
        {
            m_Frame = Time.frameCount;
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator e = m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); break; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                m_Wait = e.Current;
                if (m_Wait is IEnumerator nested) { m_Stack.Push(nested); continue; }
                if (m_Wait is WaitForSeconds w) m_Until = Time.time + w.m_Seconds;
                if (m_Wait is WaitForSecondsRealtime r) m_Until = Time.realtimeSinceStartup + r.m_Seconds;
                return;
            }
            Finish();
        }

        internal void Finish()
        {
            if (m_Done) return;
            m_Done = true;
            Player.s_Coroutines.Remove(this);
            // A routine waiting on this one goes on at once.
            foreach (Coroutine w in Player.s_Coroutines.Where(w => w.m_Wait == this).ToArray()) w.Resume();
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner is null) return;
            foreach (Coroutine c in Player.s_Coroutines.Where(c => c.m_Owner == (object)owner).ToArray()) c.Finish();
        }

        internal static void RunFrame()
        {
            foreach (Coroutine c in Player.s_Coroutines.ToArray())
                if (!c.m_Done && c.m_Frame < Time.frameCount && c.Ready) c.Resume();
        }
    }
}
