// Stand-in for Unity's art assets (Texture, Texture2D, Sprite, Shader, Material, AudioClip): named holders of what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Both bodies are empty, so no pixels are read or applied, unlike Unity, where ReadPixels
        /// copies from the active render target and Apply uploads the pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public sealed class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        Shader m_Shader;

        public Shader shader
        {
            get
            {
                if (m_Shader == null)
                    m_Shader = new Shader { name = "Standard" };
                return m_Shader;
            }
        }

        internal Material Copy()
        {
            Material m = new Material { name = name + " (Instance)", m_Shader = m_Shader };
            foreach (KeyValuePair<string, object> kv in m_Values)
                m.m_Values[kv.Key] = kv.Value;
            return m;
        }

        public Color GetColor(string propertyName)
        {
            object v;
            return m_Values.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
        }

        public void SetColor(string propertyName, Color color) { m_Values[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { m_Values[propertyName] = value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Values[propertyName + "_Offset"] = offset; }
    }

    public sealed class AudioClip : Object { }
}
