// Stand-in for Unity's coroutines and yield instructions, resumed by the host's frame step.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            waitUntil = Time.unscaledTime + time;
        }

        public override bool keepWaiting
        {
            get { return Time.unscaledTime < waitUntil; }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        int yieldedFrame;
        internal bool Done;
        internal readonly string MethodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            string typeName = routine.GetType().Name;
            MethodName = typeName.StartsWith("<") ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
        }

        internal void Stop()
        {
            Done = true;
            owner.Routines.Remove(this);
        }

        // runs the routine until its next yield
        internal void Advance()
        {
            while (!Done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.ToString());
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current;
                yieldedFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.Seconds;
                }
                return;
            }
        }

        // endOfFrame: the frame's last phase, where WaitForEndOfFrame resumes
        internal void Tick(bool endOfFrame)
        {
            if (Done || !owner.gameObject.activeInHierarchy)
            {
                return;
            }
            bool ready;
            switch (waitingOn)
            {
                case WaitForEndOfFrame _:
                    ready = endOfFrame;
                    break;
                case WaitForSeconds _:
                    ready = !endOfFrame && Time.time >= resumeAt;
                    break;
                case Coroutine other:
                    ready = !endOfFrame && other.Done;
                    break;
                case AsyncOperation operation:
                    ready = !endOfFrame && operation.isDone;
                    break;
                case CustomYieldInstruction custom:
                    ready = !endOfFrame && !custom.keepWaiting;
                    break;
                default:
                    ready = !endOfFrame && Time.frameCount > yieldedFrame;
                    break;
            }
            if (ready)
            {
                Advance();
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>
        /// A handler added after Complete has run is never called here. Unity calls a handler added
        /// to an already finished operation at once.
        /// </summary>
        public event System.Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

    }
}
