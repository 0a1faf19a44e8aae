// Stand-ins for UnityEngine's art assets (Material, Shader, Texture, Sprite, Mesh): they keep the values set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Shader shader { get; set; }

        // For Resources placeholders and RenderSettings' default skybox.
        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }

        // Blends the float properties the two materials share.
        public void Lerp(Material start, Material end, float t)
        {
            // Only floats are blended here, though Unity's Material.Lerp also blends colour
            // properties.
            foreach (KeyValuePair<string, float> pair in start.floats)
            {
                float to;
                if (end.floats.TryGetValue(pair.Key, out to))
                {
                    floats[pair.Key] = Mathf.Lerp(pair.Value, to, t);
                }
            }
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        internal Shader()
        {
        }

        public static void SetGlobalFloat(string name, float value)
        {
            // Unity hands a global float to every shader that reads it; here the value is only
            // stored, and no shown member reads globalFloats back.
            globalFloats[name] = value;
        }

    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Mesh : Object
    {
    }
}
