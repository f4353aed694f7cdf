// Stand-in for the Unity engine (UnityEngine): the host's side of the player loop. The console
// player (and the tests) register scene builders here, feed input, and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Scene builders by name: each makes the scene's objects in code.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Where Debug.Log lines, scene changes, opened addresses and phone calls go.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Exceptions thrown by scripts; like the engine, the loop logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string SceneName { get; private set; } = "";
        public static int FrameCount { get; private set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Component> awaking;
        static string pendingScene;
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Unregister(GameObject go) => objects.Remove(go);
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(o => o).ToList();
        internal static void Print(string line) => Out.WriteLine(line);

        internal static void Added(Component c)
        {
            if (awaking != null) awaking.Add(c);
            else Awake(c);
        }

        static void Awake(Component c)
        {
            if (c is Animation anim) anim.Awake();
            if (c is MonoBehaviour mb) Call(mb, "Awake");
        }

        /// <summary>Replaces the current scene with the named one at once (the player's start).</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) go.DestroyAll();
            objects.Clear();
            coroutines.Clear();
            loads.Clear();
            pendingScene = null;
            if (!Scenes.TryGetValue(name, out var build))
            {
                Print($"Scene '{name}' couldn't be loaded: it is not one of the player's scenes");
                return;
            }
            SceneName = name;
            Print($"[scene] {name}");
            awaking = new List<Component>();
            try { build(); }
            finally
            {
                var list = awaking;
                awaking = null;
                foreach (var c in list) if (c) Awake(c);
            }
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs one frame: Start, Update, coroutines, animation and sound, OnGUI, end of frame.</summary>
        public static void Frame()
        {
            FrameCount++;
            Input.BeginFrame();
            List<MonoBehaviour> Live() => objects.Where(o => o && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b && b.enabled).ToList();

            for (var fresh = Live().Where(b => !b.started).ToList(); fresh.Count > 0; fresh = Live().Where(b => !b.started).ToList())
                foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) if (b && b.started) Call(b, "Update");
            Resume(c => c.waitingFor is WaitForSeconds ? Time.time + 1e-4f >= c.resumeAt : !(c.waitingFor is WaitForEndOfFrame));
            foreach (var go in objects.Where(o => o && o.activeInHierarchy).ToList())
                foreach (var c in go.components.ToList())
                {
                    if (c is Animation a) a.Advance(Time.deltaTime);
                    else if (c is AudioSource s) s.Advance(Time.deltaTime);
                }
            GUI.BeginFrame();
            foreach (var b in Live()) if (b && b.started) Call(b, "OnGUI");
            GUI.EndFrame();
            Resume(c => c.waitingFor is WaitForEndOfFrame);
            Time.Advance();
            foreach (var op in loads.ToList()) op.Step();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner, lastFrame = FrameCount };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var co in coroutines.ToList())
                if (!co.done && co.owner && co.lastFrame < FrameCount && due(co)) { co.lastFrame = FrameCount; Step(co); }
            coroutines.RemoveAll(c => c.done || !c.owner);
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Report(e); return; }
            co.waitingFor = co.routine.Current;
            if (co.waitingFor is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            if (co.waitingFor is WaitForEndOfFrame) co.lastFrame = FrameCount - 1;
        }

        static void Call(MonoBehaviour b, string message)
        {
            var m = MonoBehaviour.FindMethod(b.GetType(), message);
            if (m == null || m.GetParameters().Length != 0) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            var where = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Print($"[error] {e.GetType().Name}: {e.Message} {where}");
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 30f;
        static int frames;
        public static float time => frames / 30f;
        internal static void Advance() => frames++;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class AsyncOperation : YieldInstruction
    {
        const int Steps = 4;
        int step;
        readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public bool isDone { get; private set; }
        public float progress => (float)step / Steps;

        internal void Step()
        {
            if (isDone) return;
            if (++step < Steps) return;
            isDone = true;
            Host.loads.Remove(this);
            Host.RequestScene(scene);
        }
    }
}
