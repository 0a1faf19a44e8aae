// The stand-in engine's player loop: the hook that the host program (and the tests) call to step frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal interface IFrameTick
    {
        void Tick();
    }

    internal static class Host
    {
        internal class Invocation
        {
            public string MethodName;
            public float Due;
        }

        static readonly List<(Object target, float due)> destroyQueue = new List<(Object, float)>();

        internal static void AddScene(string name, Action builder)
        {
            SceneManager.Builders[name] = builder;
        }

        // an asset is outside every scene: a GameObject asset is a prefab that gets no messages
        internal static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                prefab.isAsset = true;
                prefab.SetActiveSilently(true);
                GameObject.Live.RemoveAll(go => go.transform.root == prefab.transform);
            }
            Resources.Register(path, asset);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroyQueue.Add((target, Time.time + delay));
        }

        // one frame of dt seconds, in Unity's order
        internal static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // No cap is applied here, whereas Unity limits deltaTime to Time.maximumDeltaTime, so
            // a long dt goes whole into deltaTime and time.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManager.LoadPending();
            StartNew();
            Physics.Step();
            StartNew();
            Message(Running<MonoBehaviour>(), "Update");
            foreach (MonoBehaviour behaviour in AllBehaviours())
            {
                foreach (Coroutine coroutine in behaviour.Routines.ToArray())
                {
                    coroutine.Tick(false);
                }
                foreach (Invocation invocation in behaviour.Invocations.Where(i => i.Due <= Time.time).ToArray())
                {
                    behaviour.Invocations.Remove(invocation);
                    if (behaviour.gameObject.activeInHierarchy)
                    {
                        Lifecycle.Call(behaviour, invocation.MethodName, null);
                    }
                }
            }
            foreach (Component component in Running<Component>())
            {
                if (component is IFrameTick tick && Runs(component))
                {
                    tick.Tick();
                }
            }
            Message(Running<MonoBehaviour>(), "LateUpdate");
            foreach (MonoBehaviour behaviour in AllBehaviours())
            {
                foreach (Coroutine coroutine in behaviour.Routines.ToArray())
                {
                    coroutine.Tick(true);
                }
            }
            foreach (var entry in destroyQueue.Where(e => e.due <= Time.time).ToArray())
            {
                destroyQueue.Remove(entry);
                if (entry.target)
                {
                    entry.target.DestroyNow();
                }
            }
            Input.EndFrame();
        }

        // Start comes before a script's first physics message and first Update
        static void StartNew()
        {
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>().Where(b => !b.started))
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    Lifecycle.Call(behaviour, "Start", null);
                }
            }
        }

        static bool Runs(Component component)
        {
            return !component.destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour b) || b.enabled);
        }

        static void Message(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Lifecycle.Call(behaviour, message, null);
                }
            }
        }

        static List<T> Running<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.Live.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.Components.OfType<T>().Where(c => c.awoken && Runs(c)));
                }
            }
            return found;
        }

        static MonoBehaviour[] AllBehaviours()
        {
            return GameObject.Live.ToArray().SelectMany(go => go.Components.OfType<MonoBehaviour>()).Where(b => b.Routines.Count > 0 || b.Invocations.Count > 0).ToArray();
        }

        // for tests: forget every object, scene and clock value
        internal static void Reset()
        {
            foreach (GameObject go in GameObject.Live.ToArray())
            {
                go.destroyed = true;
                foreach (Component component in go.Components)
                {
                    component.destroyed = true;
                }
            }
            GameObject.Live.Clear();
            destroyQueue.Clear();
            SceneManager.Builders.Clear();
            SceneManager.Reset();
            Time.time = Time.unscaledTime = 0f;
            Time.timeScale = 1f;
            Input.Reset();
            Application.QuitRequested = false;
        }
    }
}
