// Stand-in for the engine's player loop: the host's side of the engine, which loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The host's scenes; Application.loadedLevel is an index into it.</summary>
        public static string[] Scenes = new string[0];

        /// <summary>The host's builder: makes the objects of the named scene.</summary>
        public static Action<string> BuildScene;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        internal static bool building;
        private static int frameCount;
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

        private class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal bool waitsForFixedStep;
            internal int frame;
        }

        /// <summary>The objects of the current scene, prefabs (inactive) included.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static void Load(string name)
        {
            if (Array.IndexOf(Scenes, name) < 0)
                Debug.LogError("Level '" + name + "' couldn't be loaded");
            else
                pendingScene = name;
        }

        /// <summary>
        /// One frame: a pending scene switch, Start, then while time runs FixedUpdate, physics and
        /// the routines waiting for it, then Update, OnGUI, due destroys, and the end of one-frame input.
        /// </summary>
        public static void Frame()
        {
            if (pendingScene != null)
                SwitchScene();
            frameCount++;
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Each(null);
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Guard(() => Physics.Step(Time.deltaTime));
                Resume(true);
            }
            Each("Update");
            Resume(false);
            GUI.BeginFrame();
            Each("OnGUI");
            foreach (var pending in destroys.FindAll(p => p.due <= Time.time))
                Remove(pending.target);
            destroys.RemoveAll(p => p.due <= Time.time);
            Input.EndFrame();
        }

        private static void SwitchScene()
        {
            foreach (GameObject o in objects)
                Remove(o, false);
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            Physics.Reset();
            Application.loadedLevel = Array.IndexOf(Scenes, pendingScene);
            building = true;
            BuildScene(pendingScene);
            building = false;
            pendingScene = null;
            foreach (GameObject o in objects.ToArray())
                if (o.active)
                    Wake(o);
        }

        /// <summary>Awake, then OnEnable when enabled, for the object or the component.</summary>
        internal static void Wake(Object target)
        {
            List<Component> parts = target is GameObject o ? new List<Component>(o.components) : new List<Component> { (Component)target };
            foreach (Component part in parts)
                if (part is MonoBehaviour b)
                {
                    Call(b, "Awake");
                    if (b.enabled)
                        Call(b, "OnEnable");
                }
        }

        private static List<MonoBehaviour> Running()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                if (o.active)
                    foreach (Component part in o.components)
                        if (part is MonoBehaviour b && b.enabled)
                            found.Add(b);
            return found;
        }

        private static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.active;

        /// <summary>Calls the method (none for null) on each running behaviour, after its Start if it has not started.</summary>
        private static void Each(string method)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (IsRunning(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (method != null && IsRunning(b))
                    Call(b, method);
            }
        }

        /// <summary>The script's method of that name with at most one parameter, preferring one; cached.</summary>
        private static MethodInfo Callback(Type type, string method)
        {
            if (!callbacks.TryGetValue((type, method), out MethodInfo found))
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == method && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 1))
                        found = m;
                callbacks[(type, method)] = found;
            }
            return found;
        }

        /// <summary>Calls the method, passing the value when it takes one.</summary>
        private static void Invoke(MethodInfo callback, Component part, object value) =>
            callback.Invoke(part, callback.GetParameters().Length == 0 ? null : new[] { value });

        /// <summary>Calls the script's method of that name, if it has one, printing what it throws.</summary>
        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo callback = Callback(b.GetType(), method);
            if (callback != null)
                Guard(() => Invoke(callback, b, null));
        }

        /// <summary>Runs the action; an exception is printed and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                string[] trace = (e.StackTrace ?? "").Split('\n');
                Debug.LogError(e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
            }
        }

        /// <summary>Calls the method on every behaviour of the object that has it; false when none has.</summary>
        internal static bool Send(GameObject target, string method, object value)
        {
            bool found = false;
            foreach (Component part in target.components.ToArray())
            {
                if (!(part is MonoBehaviour))
                    continue;
                MethodInfo callback = Callback(part.GetType(), method);
                if (callback == null)
                    continue;
                found = true;
                try
                {
                    Invoke(callback, part, value);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return found;
        }

        internal static void Destroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        private static void Remove(Object target, bool fromScene = true)
        {
            target.destroyed = true;
            if (target is GameObject o)
            {
                foreach (Component part in o.components)
                    part.destroyed = true;
                if (fromScene)
                    objects.Remove(o);
            }
            else if (target is Component part)
                part.gameObject.components.Remove(part);
        }

        /// <summary>Runs the routine to its first yield; it goes on at the next fixed step or frame.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

        private static void Advance(Routine routine)
        {
            routines.Remove(routine);
            bool more = false;
            Guard(() => more = routine.body.MoveNext());
            if (!more)
                return;
            routine.waitsForFixedStep = routine.body.Current is WaitForFixedUpdate;
            routine.frame = frameCount;
            routines.Add(routine);
        }

        private static void Resume(bool fixedStep)
        {
            foreach (Routine routine in routines.ToArray())
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (routine.waitsForFixedStep == fixedStep && routine.frame < frameCount)
                    Advance(routine);
        }
    }
}
