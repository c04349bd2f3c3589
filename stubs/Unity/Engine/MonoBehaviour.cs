// Stand-in for Unity's UnityEngine.MonoBehaviour: Invoke by name and coroutines on the frame loop.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        /// <summary>
        /// A zero rate means a single call here, which Invoke relies on; Unity's InvokeRepeating
        /// throws on a zero rate.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Player.s_Invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Player.s_Invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Player.s_Invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public bool IsInvoking() => Player.s_Invokes.Any(i => i.owner == (object)this);
        public bool IsInvoking(string methodName) => Player.s_Invokes.Any(i => i.owner == (object)this && i.method == methodName);

        // Runs to the first yield at once; like Unity, refuses on an inactive object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Player.s_Coroutines.Add(c);
            c.Resume();
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Player.s_Coroutines.ToArray()) if (c.m_Owner == this && c.m_Root == routine) c.Finish(); }
        public void StopAllCoroutines() => Coroutine.StopAll(this);

        public static void print(object message) => Debug.Log(message);
    }
}
