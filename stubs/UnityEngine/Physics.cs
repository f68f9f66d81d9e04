// Part of the stand-in for the Unity engine: Physics.Raycast against the colliders' shapes (BoxCollider,
// placed by their Transform's position, rotation and scale), layers and layer masks, Rigidbody (inert).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }

    public struct LayerMask
    {
        // layer names: Unity's built-in ones and the game's (the game's SceneLayer has Target = 10)
        static readonly string[] s_names = new string[32];
        static LayerMask()
        {
            s_names[0] = "Default"; s_names[1] = "TransparentFX"; s_names[2] = "Ignore Raycast"; s_names[4] = "Water"; s_names[5] = "UI";
            s_names[9] = "Gun"; s_names[10] = "Target";
        }
        /// <summary>The layer of that name, or -1.</summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(s_names, layerName);
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public static class Physics
    {
        // with no mask: every layer but Ignore Raycast (2)
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest hit of the ray on an enabled collider of an active object in the mask's layers.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            foreach (var h in Hits(origin, direction, maxDistance, layerMask))
                if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
            return found;
        }

        static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var dir = direction.normalized;
            if (dir.sqrMagnitude == 0) yield break;
            foreach (var go in PlayerLoop.AllSceneObjects(true).ToArray())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.m_components)
                    if (c is Collider col && !col.m_destroyed && col.enabled && col.Intersect(origin, dir, out var hit) && hit.distance <= maxDistance)
                    {
                        hit.m_Collider = col;
                        yield return hit;
                    }
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The ray (origin, unit direction) against the collider's shape, from outside it.</summary>
        internal virtual bool Intersect(Vector3 origin, Vector3 dir, out RaycastHit hit) { hit = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Vector3 origin, Vector3 dir, out RaycastHit hit)
        {
            hit = default;
            var t = transform;
            // into the box's space: local coordinates of the transform, scaled and rotated
            Vector3 o = t.InverseTransformPoint(origin) - center;
            Vector3 d = t.InverseTransformPoint(origin + dir) - center - o;
            Vector3 e = size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i], ei = Math.Abs(e[i]);
                if (Math.Abs(di) < 1e-12f) { if (oi < -ei || oi > ei) return false; continue; }
                float t1 = (-ei - oi) / di, t2 = (ei - oi) / di;
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0) return false;   // parallel everywhere, or starting inside / behind
            Vector3 localHit = o + d * tmin;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0 ? -1 : 1;
            Vector3 world = t.TransformPoint(localHit + center);
            hit.point = world;
            hit.distance = Vector3.Distance(origin, world);
            hit.normal = t.TransformDirection(Transform.SafeDivide(n, t.lossyScale)).normalized;
            return true;
        }
    }

    /// <summary>Inert: keeps velocity and forces as set (no simulation).</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocity += force;
        }
    }
}
