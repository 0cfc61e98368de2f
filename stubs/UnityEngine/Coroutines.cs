// Stand-in for the engine's coroutines and yield instructions: a coroutine runs at once up to
// its first yield, then resumes each frame, after its WaitForSeconds, at the end of the frame,
// or when a nested routine ends; it stops when its object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;
        internal int WaitFrame;
        internal float WaitUntilTime = float.NegativeInfinity;
        internal bool WaitEndOfFrame;
        internal Coroutine WaitFor;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> _running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner };
            co.Stack.Push(routine);
            _running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                if (co.Stack.Count == 0) { Finish(co); return; }
                var top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.Report(e); Finish(co); return; }
                if (co.Done) return;
                if (!moved) { co.Stack.Pop(); continue; }
                var y = top.Current;
                co.WaitFrame = Time.frameCount;
                co.WaitUntilTime = float.NegativeInfinity;
                co.WaitEndOfFrame = false;
                co.WaitFor = null;
                switch (y)
                {
                    case IEnumerator nested: co.Stack.Push(nested); continue;
                    case Coroutine other: co.WaitFor = other; return;
                    case WaitForSeconds w: co.WaitUntilTime = Time.time + w.Seconds; return;
                    case WaitForEndOfFrame _:
                        co.WaitEndOfFrame = true;
                        if (Engine.InEndOfFrame) co.WaitFrame = Time.frameCount + 1;
                        return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.Done = true;
            _running.Remove(co);
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (var co in _running.ToList())
            {
                if (co.Done) continue;
                if (co.Owner._destroyed || !co.Owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                bool ready = endOfFrame
                    ? co.WaitEndOfFrame && Time.frameCount >= co.WaitFrame
                    : !co.WaitEndOfFrame && (co.WaitFor != null ? co.WaitFor.Done
                        : Time.frameCount > co.WaitFrame && Time.time >= co.WaitUntilTime);
                if (ready) Advance(co);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in _running.Where(c => ReferenceEquals(c.Owner, owner)).ToList()) Finish(c);
        }

        internal static void Clear() => _running.Clear();
    }
}
