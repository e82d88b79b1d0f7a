// Plain stand-in for the Unity engine: time, coroutines, and the host's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static double time; // scaled seconds since the start
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal static List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        double resumeAt;
        int frame;

        // Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.
        internal void Step()
        {
            frame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                Stop();
                return;
            }
            // Any yielded value other than WaitForSeconds, including another Coroutine, resumes on
            // the next frame here, while Unity would wait until that coroutine finishes.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        internal bool Due
        {
            // A coroutine never steps twice in one frame: frame records the frame of its last
            // step, and Step always runs inside Frame after frameCount has risen.
            get { return frame < Engine.frameCount && Time.time >= resumeAt - 1e-6; }
        }

        internal void Stop()
        {
            running.Remove(this);
        }
    }

    /// <summary>
    /// The host's part: runs frames as Unity does (fixed steps with physics, Update, coroutines, LateUpdate).
    /// </summary>
    public static class Engine
    {
        public const float fixedDeltaTime = 0.02f;
        internal static int frameCount;
        static float fixedTime;

        public static void Frame(float seconds = fixedDeltaTime)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            fixedTime += Time.deltaTime;
            while (Time.timeScale > 0 && fixedTime >= fixedDeltaTime - 1e-6f)
            {
                fixedTime -= fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step(fixedDeltaTime);
            }
            Each("Update");
            foreach (Coroutine coroutine in Coroutine.running.ToList())
            {
                if (Coroutine.running.Contains(coroutine) && coroutine.Due)
                {
                    coroutine.Step();
                }
            }
            Each("LateUpdate");
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += fixedDeltaTime)
            {
                Frame();
            }
        }

        // Ends the scene: every object is deactivated (its scripts get OnDisable), destroyed (OnDestroy
        // for the scripts that woke) and forgotten.
        public static void Clear()
        {
            foreach (GameObject root in GameObject.all.Where(o => o.transform.parent == null).ToList())
            {
                root.SetActive(false);
            }
            foreach (MonoBehaviour script in GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken).ToList())
            {
                script.Call("OnDestroy");
            }
            GameObject.all.Clear();
            Coroutine.running.Clear();
            Physics2D.touching.Clear();
            Time.timeScale = 1;
        }

        static void Each(string message)
        {
            foreach (GameObject go in GameObject.all.ToList())
            {
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!go.live || !script.enabled)
                    {
                        continue;
                    }
                    if (!script.started)
                    {
                        script.started = true;
                        script.Call("Start");
                    }
                    if (go.live && script.enabled)
                    {
                        script.Call(message);
                    }
                }
            }
        }
    }
}
