// Stand-in for Unity's coroutine scheduler: null, WaitForSeconds (game time), WaitForFixedUpdate,
// WaitForEndOfFrame and nested coroutines; WWW and AsyncOperation are finished at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class Coroutine : YieldInstruction {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal string methodName;
    internal bool done;
    internal Wait wait;
    internal int yieldFrame, yieldTick;
    internal double until;
    internal Coroutine waiter;
    internal Coroutine() { }
}

internal enum Wait { NextFrame, Seconds, FixedUpdate, EndOfFrame, Coroutine }

internal static class Coroutines {
    static readonly List<Coroutine> running = new List<Coroutine>();

    internal static void Reset() { running.Clear(); }

    // Runs the routine at once up to its first yield.
    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
        if (routine == null) return null;
        Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
        running.Add(c);
        Step(c);
        return c;
    }

    // Stops the owner's coroutines started by that name, or all of them when the name is null.
    internal static void Stop(MonoBehaviour owner, string methodName) {
        foreach (Coroutine c in running.ToArray()) {
            if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)) {
                c.done = true;
                running.Remove(c);
            }
        }
    }

    static void Step(Coroutine c) {
        bool more;
        try {
            more = c.routine.MoveNext();
        } catch (Exception e) {
            Engine.LogException(e);
            more = false;
        }
        if (c.done) return;
        if (!more) {
            c.done = true;
            running.Remove(c);
            // The coroutine waiting on this one goes on at once.
            Coroutine w = c.waiter;
            if (w != null && !w.done) Step(w);
            return;
        }
        c.yieldFrame = Loop.frame;
        c.yieldTick = Loop.Tick;
        object y = c.routine.Current;
        if (y is WaitForSeconds ws) {
            c.wait = Wait.Seconds;
            c.until = Loop.time + ws.seconds;
        } else if (y is WaitForFixedUpdate) {
            c.wait = Wait.FixedUpdate;
        } else if (y is WaitForEndOfFrame) {
            c.wait = Wait.EndOfFrame;
        } else if (y is Coroutine child && !child.done) {
            c.wait = Wait.Coroutine;
            child.waiter = c;
        } else {
            c.wait = Wait.NextFrame;
        }
    }

    // Resumes the coroutines waiting for this point of the frame (NextFrame also resumes WaitForSeconds).
    internal static void Resume(Wait point) {
        foreach (Coroutine c in running.ToArray()) {
            if (c.done) continue;
            if (!c.owner || !c.owner.gameObject.active) {
                c.done = true;
                running.Remove(c);
                continue;
            }
            if (Loop.Tick <= c.yieldTick) continue;
            if (point == Wait.NextFrame) {
                if (c.wait != Wait.NextFrame && c.wait != Wait.Seconds) continue;
                if (Loop.frame <= c.yieldFrame) continue;
                if (c.wait == Wait.Seconds && Loop.time + 1e-5 < c.until) continue;
            } else if (c.wait != point) {
                continue;
            }
            Step(c);
        }
    }
}

}
