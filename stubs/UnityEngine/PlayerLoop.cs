// Stand-in for Unity's player loop, Time and coroutines. PlayerLoop is stand-in only (no such Unity
// class): the start program calls PlayerLoop.RunFrame() once per frame and stops when QuitRequested.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DOTween")]

namespace UnityEngine
{
    /// <summary>Stand-in only: runs frames (Start, Update, coroutines, DOTween) and holds the quit flag.</summary>
    public static class PlayerLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Set by Application.Quit; the frame loop ends on it.</summary>
        public static bool QuitRequested { get; internal set; }

        // Called after the coroutines each frame (DOTween's update).
        internal static event Action afterUpdate;

        /// <summary>One frame: time moves on by deltaTime, pending Starts, Updates, coroutines, tweens.</summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (Component c in Scene.All.ToArray())
            {
                if (c is MonoBehaviour b && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Scene.Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            }
            foreach (Component c in Scene.All.ToArray())
            {
                if (c is MonoBehaviour b && b.started && b.isActiveAndEnabled && Scene.Message(b.GetType(), "Update") != null)
                {
                    Scene.Send(b, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.startFrame != Time.frameCount && co.Ready()) co.Advance();
            }
            coroutines.RemoveAll(co => co.done);
            afterUpdate?.Invoke();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, startFrame = Time.frameCount };
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        // Every coroutine of the owner.
        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner) co.done = true;
            }
        }
    }

    /// <summary>Frame time: deltaTime is a fixed 1/60 s, time its sum; realtimeSinceStartup is the real clock.</summary>
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>An operation that finishes later (isDone may be set from another thread).</summary>
    public class AsyncOperation
    {
        volatile bool done;
        public bool isDone { get { return done; } internal set { done = value; } }
    }

    /// <summary>A running coroutine: a stack of nested routines and what the top one waits for.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int startFrame;
        internal bool done;

        internal bool Ready()
        {
            if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
