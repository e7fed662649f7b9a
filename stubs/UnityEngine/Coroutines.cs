// Stand-in for Unity's coroutine handle and yield instructions; EngineLoop runs them.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly EngineLoop.CoroutineRun run;
        internal Coroutine(EngineLoop.CoroutineRun run) { this.run = run; }
        internal bool IsDone => run.done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        readonly float until;
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until - 1e-5f;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        public bool isDone => finished;
        /// <summary>
        /// progress takes only the values 0, 0.9 and 1 here, while Unity's rises during the load
        /// and holds at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress => finished ? 1f : (allowSceneActivation ? 0f : 0.9f);
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Finish() { finished = true; completed?.Invoke(this); }
    }
}
