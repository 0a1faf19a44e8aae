// Stand-in for Unity's script lifecycle: Awake, OnEnable, OnDisable and other messages called by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<Component> Deferred;

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        // calls a message by name; a one-parameter method gets the value; returns whether there was a receiver
        internal static bool Call(Object target, string name, object value)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
            {
                return false;
            }
            try
            {
                object result = method.Invoke(target, parameters.Length == 1 ? new[] { value } : null);
                // Every message that returns an IEnumerator on a live MonoBehaviour is started as
                // a coroutine, Awake included, whereas Unity reports an error for an Awake written
                // as a coroutine and does not run it.
                if (result is IEnumerator routine && target is MonoBehaviour behaviour && !behaviour.destroyed)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        internal static void Added(Component component)
        {
            if (Deferred != null && !component.gameObject.IsAssetTree)
            {
                Deferred.Add(component);
            }
            else if (component.gameObject.activeInHierarchy)
            {
                Wake(component);
            }
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken && !component.destroyed)
            {
                component.awoken = true;
                Call(component, "Awake", null);
            }
            Enable(component);
        }

        internal static void Enable(Component component)
        {
            if (component is Behaviour behaviour && behaviour.enabled && component.awoken && !component.enableCalled
                && !component.destroyed && component.gameObject.activeInHierarchy)
            {
                component.enableCalled = true;
                Call(component, "OnEnable", null);
            }
        }

        internal static void Disable(Component component)
        {
            if (component.enableCalled)
            {
                component.enableCalled = false;
                Call(component, "OnDisable", null);
            }
        }

        // the subtree under go turned active or inactive in the hierarchy
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component component in go.Components.ToArray())
            {
                if (active)
                {
                    Wake(component);
                }
                else
                {
                    Disable(component);
                    (component as MonoBehaviour)?.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        // wakes what a scene builder or a clone created, once their fields are set
        internal static void WakeAll(IEnumerable<Component> components)
        {
            foreach (Component component in components.ToArray())
            {
                if (!component.destroyed && component.gameObject.activeInHierarchy)
                {
                    Wake(component);
                }
            }
        }
    }
}
