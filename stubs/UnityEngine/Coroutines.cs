// Plain stand-in of the Unity engine's coroutine yields: WaitForSeconds (scaled), WaitForSecondsRealtime, WaitForEndOfFrame, Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Derives from YieldInstruction here; Unity's derives from CustomYieldInstruction and has a
    /// waitTime property.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Realtime, EndOfFrame, Nested }
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait kind;
        internal int frame;
        internal double until;
        internal Coroutine inner;

        internal Coroutine() { }
    }
}
