// Stand-in for UnityEngine.JsonUtility on System.Text.Json: public and [SerializeField] fields, nested [Serializable] types, arrays and lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                {
                    WriteObject(writer, obj, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                ReadFields(doc.RootElement, objectToOverwrite);
            }
        }

        // The fields Unity serializes, base class first; engine base classes hold none.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !(t.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(t)); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType));
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            return !typeof(Delegate).IsAssignableFrom(t) && (t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine"));
        }

        static Type Element(Type t)
        {
            return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            // Unity's JsonUtility writes a UnityEngine.Object field as an object holding its
            // instanceID; this stub leaves such fields out of the output entirely.
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                // Asset references are not written.
                if (!typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.FieldType, f.GetValue(obj), depth);
                }
            }
            w.WriteEndObject();
        }

        // As Unity does, a null string is written "", a null list [] and a null class as a new instance.
        static void WriteValue(Utf8JsonWriter w, Type t, object value, int depth)
        {
            if (t == typeof(string))
            {
                w.WriteStringValue((string)value ?? "");
            }
            else if (t == typeof(bool))
            {
                w.WriteBooleanValue((bool)value);
            }
            else if (t == typeof(float))
            {
                w.WriteNumberValue((float)value);
            }
            else if (t == typeof(double))
            {
                w.WriteNumberValue((double)value);
            }
            else if (t.IsPrimitive || t.IsEnum)
            {
                w.WriteNumberValue(Convert.ToDecimal(value));
            }
            else if (t.IsArray || t.IsGenericType)
            {
                w.WriteStartArray();
                foreach (object item in (IList)value ?? Array.Empty<object>())
                {
                    WriteValue(w, Element(t), item, depth);
                }
                w.WriteEndArray();
            }
            else if (typeof(Object).IsAssignableFrom(t) || depth > 10)
            {
                w.WriteNullValue();
            }
            else
            {
                WriteObject(w, value ?? Activator.CreateInstance(t), depth + 1);
            }
        }

        static void ReadFields(JsonElement json, object target)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                JsonElement e;
                if (json.TryGetProperty(f.Name, out e))
                {
                    try
                    {
                        f.SetValue(target, ReadValue(e, f.FieldType, f.GetValue(target)));
                    }
                    catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException || ex is OverflowException || ex is ArgumentException || ex is InvalidCastException)
                    {
                        // A value of the wrong kind leaves the field as it was.
                    }
                }
            }
        }

        // A string where an asset is expected is its Resources path.
        static object ReadValue(JsonElement e, Type t, object existing)
        {
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Unity's JsonUtility does not load assets by path; this stub keeps the field's
                // old value when the JSON holds anything other than a string.
                return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : existing;
            }
            if (e.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? existing : null;
            }
            if (t == typeof(string))
            {
                return e.GetString();
            }
            if (t == typeof(bool))
            {
                return e.GetBoolean();
            }
            if (t.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            }
            if (t.IsPrimitive)
            {
                long whole;
                return Convert.ChangeType(e.TryGetInt64(out whole) ? whole : e.GetDouble(), t);
            }
            if (t.IsArray || t.IsGenericType)
            {
                Type et = Element(t);
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(ReadValue(item, et, et.IsValueType ? Activator.CreateInstance(et) : null));
                }
                if (!t.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(et, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            object obj = existing ?? Activator.CreateInstance(t);
            ReadFields(e, obj);
            return obj;
        }
    }
}
