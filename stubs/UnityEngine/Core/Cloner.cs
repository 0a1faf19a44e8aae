// Stand-in for Unity's Instantiate: clones a whole hierarchy and its components, references inside it pointed at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(GameObject) };

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component source, Component copy)> pairs = new List<(Component, Component)>();
            GameObject rootCopy = CloneTree(sourceRoot, map, pairs);
            rootCopy.name = sourceRoot.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.source, pair.copy, map);
            }
            if (position.HasValue)
            {
                rootCopy.transform.position = position.Value;
                rootCopy.transform.rotation = rotation.Value;
            }
            if (Lifecycle.Deferred != null)
            {
                Lifecycle.Deferred.AddRange(pairs.Select(p => p.copy));
            }
            else
            {
                Lifecycle.WakeAll(pairs.Select(p => p.copy));
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.isStatic = source.isStatic;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            foreach (Component component in source.Components.Where(c => !c.destroyed))
            {
                Component clone = copy.Attach(component.GetType());
                map[component] = clone;
                pairs.Add((component, clone));
                if (component is Transform)
                {
                    copy.transform = (Transform)clone;
                }
            }
            foreach (Transform child in source.transform.Children)
            {
                copy.transform.AttachChild(CloneTree(child.gameObject, map, pairs).transform);
            }
            return copy;
        }

        // copies the fields that Unity would serialize, down to the engine's own base classes
        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Fields))
                {
                    // Every instance field not marked NonSerialized is copied here, private fields
                    // included. Unity copies only public fields and fields marked SerializeField,
                    // so other private fields in a Unity clone keep their initial values.
                    if (field.IsNotSerialized || field.DeclaringType == typeof(Transform) && (field.Name == "parentValue" || field.Name == "Children"))
                    {
                        continue;
                    }
                    if (Cloneable(field.FieldType))
                    {
                        field.SetValue(copy, CloneValue(field.GetValue(source), map));
                    }
                }
            }
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy).enabled = behaviour.enabled;
            }
        }

        static bool Cloneable(Type type)
        {
            if (type.IsArray)
            {
                return Cloneable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Cloneable(type.GetGenericArguments()[0]);
            }
            // Delegate fields, and classes from this assembly that lack the Serializable
            // attribute, count as copyable here. Unity's serializer copies neither.
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)
                || type.IsSerializable && type.Assembly != typeof(object).Assembly || type.Assembly == typeof(Cloner).Assembly && !type.IsInterface;
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            switch (value)
            {
                case Object _:
                    return value;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(i => i.Target != null && map.TryGetValue(i.Target, out object target)
                        ? Delegate.CreateDelegate(i.GetType(), target, i.Method) : i).ToArray());
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CloneValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CloneValue(item, map));
                    }
                    return listCopy;
            }
            object objectCopy = value.GetType().IsValueType ? value : RuntimeHelpers.GetUninitializedObject(value.GetType());
            if (!value.GetType().IsValueType)
            {
                // A plain object reached twice maps to one shared copy here. Unity serializes such
                // objects inline, so each field of a Unity clone gets its own copy.
                map[value] = objectCopy;
            }
            CopyFields(value, objectCopy, map);
            return objectCopy;
        }
    }
}
