// Stand-in for Unity's player loop: one fixed step of Engine.FrameTime (0.02 s) per frame, so runs repeat exactly.
using System.Collections;

namespace UnityEngine {

internal static class Loop {
    internal static float step;
    internal static int frame;
    // Game time is counted from the frame at which the step last changed.
    static int stepFrame;
    static double stepTime;
    // The point of the frame being run, so a coroutine resumes only at a later point.
    internal static int phase;
    internal static int Tick => frame * 16 + phase;
    internal static double time => stepTime + (frame - stepFrame) * (double)step;
    internal static string pendingLevel;

    internal static void Reset() {
        frame = stepFrame = 0;
        stepTime = 0;
        step = 0.02f;
        phase = 0;
        GUI.drawn.Clear();
        pendingLevel = null;
    }

    internal static void SetStep(float seconds) {
        stepTime = time;
        stepFrame = frame;
        step = seconds;
    }

    internal static void RunFrame() {
        Input.BeginFrame();
        phase = 0; StartPending();
        phase = 1; Each("FixedUpdate");
        phase = 2; Physics.Step();
        phase = 3; Coroutines.Resume(Wait.FixedUpdate);
        phase = 4; StartPending(); Each("Update");
        phase = 5; Coroutines.Resume(Wait.NextFrame);
        phase = 6; Each("LateUpdate");
        phase = 7; GUI.drawn.Clear(); Each("OnGUI");
        phase = 8; Coroutines.Resume(Wait.EndOfFrame);
        phase = 9; Scene.DestroyPending();
        phase = 10;
        if (pendingLevel != null) {
            string name = pendingLevel;
            pendingLevel = null;
            Engine.LoadLevel(name);
        }
        frame++;
        phase = 0;
    }

    // Start runs before a behaviour's first update, once it is enabled on an active object.
    static void StartPending() {
        bool again = true;
        while (again) {
            again = false;
            foreach (MonoBehaviour mb in Scene.pendingStart.ToArray()) {
                if (!mb) { Scene.pendingStart.RemoveAll(x => ReferenceEquals(x, mb)); continue; }
                // A script destroyed before its first frame never starts.
                if (!mb.enabled || !mb.gameObject.active || Scene.Doomed(mb)) continue;
                Scene.pendingStart.Remove(mb);
                mb.started = true;
                again = true;
                if (Messages.Call(mb, "Start") is IEnumerator routine) Coroutines.Start(mb, routine, null);
            }
        }
    }

    static void Each(string message) {
        foreach (Object o in Scene.objects.ToArray()) {
            if (o is MonoBehaviour mb && mb.started && !mb.destroyed && mb.enabled && mb.gameObject.active && Messages.Has(mb, message))
                Messages.Send(mb, message);
        }
    }
}

}
