// Stand-in for Unity's rendering components (Camera, Renderer, SpriteRenderer, LineRenderer, TextMesh): they hold what is set and draw nothing.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour, IBlankOnLookup
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(false))
                {
                    if (go.tag != "MainCamera")
                        continue;
                    Camera c = go.Find(typeof(Camera)) as Camera;
                    if (c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        // Orthographic mapping: the camera's view is 2*orthographicSize high, Screen-shaped.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // Both mappings ignore the camera's rotation and treat it as orthographic, unlike
            // Unity, where they also follow the camera's orientation and its perspective setting.
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
            return new Vector3((position.x - c.x) / w + 0.5f, (position.y - c.y) / h + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
            return new Vector3((position.x - 0.5f) * w + c.x, (position.y - 0.5f) * h + c.y, position.z + c.z);
        }
    }

    public class Renderer : Component, IBlankOnLookup
    {
        public bool enabled = true;
        Material m_Material;
        int m_MaterialOwner;

        public int sortingOrder { get; set; }

        // Each renderer hands out its own material copy, as Unity's .material does.
        public Material material
        {
            get
            {
                if (m_Material == null || m_MaterialOwner != m_Id)
                {
                    m_Material = m_Material == null ? new Material { name = "Default-Material (Instance)" } : m_Material.Copy();
                    m_MaterialOwner = m_Id;
                }
                return m_Material;
            }
        }

        public Material[] materials { get { return new[] { material }; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite { get; set; }
    }

    public sealed class LineRenderer : Renderer
    {
        internal readonly System.Collections.Generic.Dictionary<int, Vector3> m_Positions = new System.Collections.Generic.Dictionary<int, Vector3>();

        /// <summary>
        /// Any index is stored here, unlike Unity's LineRenderer, which rejects an index at or
        /// beyond its positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public sealed class TextMesh : Component, IBlankOnLookup, IDumpText
    {
        public string text { get; set; }

        string IDumpText.DumpText { get { return text; } }
    }
}
