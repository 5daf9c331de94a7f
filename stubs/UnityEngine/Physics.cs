// Stand-in for Unity's 3D physics: Rigidbody (moves by its velocity), Box/Sphere colliders and trigger messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Gravity, drag and rotation are not simulated in this stub, unlike Unity, where a Rigidbody
    /// falls under gravity by default; only its velocity and the gathered forces move the object.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        internal Vector3 m_Force;

        // As in Unity, forces gather until the next physics step (after FixedUpdate) and change the velocity there.
        public void AddForce(Vector3 force) { m_Force = m_Force + force; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 HalfSize(Vector3 scale) { return Abs(scale) * 0.5f; }
        internal virtual float Radius(Vector3 scale) { return -1f; }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        internal static float MaxAbs(Vector3 v) { Vector3 a = Abs(v); return Math.Max(a.x, Math.Max(a.y, a.z)); }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize(Vector3 scale) { return Abs(Vector3.Scale(size, scale)) * 0.5f; }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius(Vector3 scale) { return radius * MaxAbs(scale); }
        internal override Vector3 HalfSize(Vector3 scale) { float r = Radius(scale); return new Vector3(r, r, r); }
    }
}

namespace UnityEngine.StandIn
{
    // Axis-aligned overlap tests each fixed step; pairs with a trigger get Enter/Stay/Exit.
    internal static class TriggerWorld
    {
        static Dictionary<long, Collider[]> s_Pairs = new Dictionary<long, Collider[]>();

        struct Shape
        {
            public Collider C;
            public Vector3 Center;
            public Vector3 Half;
            public float Radius;
        }

        internal static void Clear() { s_Pairs.Clear(); }

        internal static void Step(float dt)
        {
            List<Shape> shapes = new List<Shape>();
            foreach (GameObject go in Engine.SceneObjects(false))
            {
                foreach (Component c in go.m_Components)
                {
                    Rigidbody rb = c as Rigidbody;
                    if (rb != null)
                    {
                        rb.velocity = rb.velocity + rb.m_Force * (dt / (rb.mass <= 0f ? 1f : rb.mass));
                        rb.m_Force = Vector3.zero;
                    }
                    if (rb != null && (rb.velocity.x != 0f || rb.velocity.y != 0f || rb.velocity.z != 0f))
                        go.m_Transform.position = go.m_Transform.position + rb.velocity * dt;
                    Collider col = c as Collider;
                    if (col == null || !col.enabled || col.m_Destroyed)
                        continue;
                    Vector3 scale = go.m_Transform.lossyScale;
                    shapes.Add(new Shape { C = col, Center = go.m_Transform.TransformPoint(col.center), Half = col.HalfSize(scale), Radius = col.Radius(scale) });
                }
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    // Unlike Unity, which sends trigger messages only when one of the two objects
                    // has a Rigidbody, this stub pairs a trigger with any other enabled collider,
                    // and pairs without a trigger get no collision response and no OnCollision
                    // messages.
                    if ((!a.C.isTrigger && !b.C.isTrigger) || ReferenceEquals(a.C.m_GameObject, b.C.m_GameObject) || !Overlap(a, b))
                        continue;
                    bool order = a.C.m_Id < b.C.m_Id;
                    Collider x = order ? a.C : b.C, y = order ? b.C : a.C;
                    now[((long)x.m_Id << 32) | (uint)y.m_Id] = new[] { x, y };
                }
            }
            Dictionary<long, Collider[]> old = s_Pairs;
            s_Pairs = now;
            foreach (KeyValuePair<long, Collider[]> kv in now)
                Notify(kv.Value, old.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<long, Collider[]> kv in old)
                if (!now.ContainsKey(kv.Key))
                    Notify(kv.Value, "OnTriggerExit");
        }

        /// <summary>
        /// Boxes are tested as axis-aligned in world space in both box cases, so an object's
        /// rotation never turns its box, unlike Unity's oriented box colliders.
        /// </summary>
        static bool Overlap(Shape a, Shape b)
        {
            if (a.Radius >= 0f && b.Radius >= 0f)
                return (a.Center - b.Center).magnitude <= a.Radius + b.Radius;
            if (a.Radius >= 0f || b.Radius >= 0f)
            {
                Shape s = a.Radius >= 0f ? a : b, box = a.Radius >= 0f ? b : a;
                Vector3 d = s.Center - box.Center;
                Vector3 p = new Vector3(Clamp(d.x, box.Half.x), Clamp(d.y, box.Half.y), Clamp(d.z, box.Half.z));
                return (d - p).magnitude <= s.Radius;
            }
            return Math.Abs(a.Center.x - b.Center.x) <= a.Half.x + b.Half.x
                && Math.Abs(a.Center.y - b.Center.y) <= a.Half.y + b.Half.y
                && Math.Abs(a.Center.z - b.Center.z) <= a.Half.z + b.Half.z;
        }

        static float Clamp(float v, float h) { return v < -h ? -h : v > h ? h : v; }

        static void Notify(Collider[] pair, string message)
        {
            Send(pair[0], pair[1], message);
            Send(pair[1], pair[0], message);
        }

        // The collider's own object and, if different, the object of the Rigidbody it belongs to;
        // none once either side was destroyed or switched off by an earlier message of the step.
        static void Send(Collider self, Collider other, string message)
        {
            if (self.m_Destroyed || other.m_Destroyed || !self.m_GameObject.activeInHierarchy || !other.m_GameObject.activeInHierarchy)
                return;
            GameObject go = self.m_GameObject;
            SendTo(go, other, message);
            Component rb = Engine.FindInParent(go, typeof(Rigidbody));
            if (rb != null && !ReferenceEquals(rb.m_GameObject, go))
                SendTo(rb.m_GameObject, other, message);
        }

        static void SendTo(GameObject go, Collider other, string message)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                MethodInfo m = Engine.Method(mb.GetType(), message, 1);
                if (m != null)
                    Engine.Call(mb, m, new object[] { other });
            }
        }
    }
}
