// Plain stand-in for the Unity engine: YieldInstruction, WaitForSeconds and Coroutine (only what the game calls).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Resumes a coroutine once scaled Time.time has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Handle of a running coroutine, returned by StartCoroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double until = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs up to the next yield; a step that throws is logged and ends the coroutine.</summary>
        internal void Step()
        {
            object current;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
                current = routine.Current;
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e.ToString());
                return;
            }
            frame = Host.frame;
            WaitForSeconds wait = current as WaitForSeconds;
            until = wait != null ? Time.exactTime + wait.seconds : -1;
        }
    }
}
