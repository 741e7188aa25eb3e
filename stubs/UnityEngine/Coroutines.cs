// Part of a plain stand-in for the Unity engine (assembly UnityEngine): coroutines and the yield
// instructions, plus WWW (no network: done at once, with empty text).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction { }

    /// <summary>A running routine: a stack of enumerators (a yielded IEnumerator runs nested) and
    /// what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal int resumeFrame, endOfFrameAt;
        internal float resumeTime;
        internal Coroutine waitingFor;

        internal Coroutine() { }

        /// <summary>Runs until the next yield that waits, or to the end.</summary>
        internal void Advance()
        {
            while (!done) {
                IEnumerator top = stack.Peek();
                bool moved;
                try {
                    moved = top.MoveNext();
                } catch (System.Exception e) {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (done) return; // the routine stopped itself (its object was deactivated or destroyed)
                if (!moved) {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is Coroutine other && other.done) continue;
                waitingFor = current as Coroutine;
                resumeFrame = Time.frameCount + 1;
                resumeTime = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                atEndOfFrame = current is WaitForEndOfFrame;
                endOfFrameAt = EngineHost.BeforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }

        internal void Stop() { done = true; stack.Clear(); EngineHost.coroutines.Remove(this); }

        internal bool ReadyInUpdate()
        {
            if (atEndOfFrame || Time.frameCount < resumeFrame || Time.time < resumeTime - 1e-5f) return false;
            return waitingFor == null || waitingFor.done;
        }
    }

    /// <summary>No network in the stand-in: done at once, empty text.</summary>
    public class WWW
    {
        public WWW(string url) { this.url = url; }
        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return ""; } }
    }
}
