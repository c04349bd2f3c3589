// Stand-in for MEC's Timing: float-yielding coroutines run on the frame loop in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int id;
        internal CoroutineHandle(int id) { this.id = id; }
    }

    public static class Timing
    {
        class Routine { public IEnumerator<float> body; public float resumeAt; }

        static readonly List<Routine> s_Routines = new List<Routine>();
        static int s_NextId;

        // Scaled seconds since the frame loop started (or since the last reset).
        public static float LocalTime { get; private set; }

        static Timing()
        {
            Player.onFrame += Update;
            Player.onReset += () => { s_Routines.Clear(); LocalTime = 0; };
        }

        // A coroutine yields the local time at which it wants to go on.
        public static float WaitForSeconds(float waitTime) => LocalTime + waitTime;

        // Runs the coroutine up to its first yield at once; the rest follows on later frames.
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            var routine = new Routine { body = coroutine };
            if (Step(routine)) s_Routines.Add(routine);
            return new CoroutineHandle(++s_NextId);
        }

        static void Update()
        {
            LocalTime += Time.deltaTime;
            int count = s_Routines.Count;
            for (int i = 0; i < count && i < s_Routines.Count; i++)
            {
                Routine routine = s_Routines[i];
                if (routine.body != null && LocalTime >= routine.resumeAt && !Step(routine)) routine.body = null;
            }
            s_Routines.RemoveAll(r => r.body == null);
        }

        // Advances one step; false once the coroutine has ended or thrown (the exception is logged).
        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
                routine.resumeAt = routine.body.Current;
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
    }
}
