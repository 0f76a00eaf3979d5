// Stand-in for the game engine's physics queries and camera (UnityEngine): rays are cast against
// the enabled colliders of active objects on the mask's layers, each an axis-aligned box from its
// transform and size; a camera turns a screen pixel into a ray straight ahead along +z.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public enum CameraClearFlags { Skybox, SolidColor }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(radius * 2, height, radius * 2);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = Cast(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction).FirstOrDefault();
            return hitInfo.collider != null;
        }

        /// <summary>Fills results with the nearest hits, as many as fit, and returns their count.</summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            var hits = Cast(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).Take(results.Length).ToArray();
            hits.CopyTo(results, 0);
            return hits.Length;
        }

        private static IEnumerable<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            var hits = new List<RaycastHit>();
            foreach (var collider in GameObject.all.Where(x => x.activeInHierarchy && (layerMask & (1 << x.layer)) != 0).SelectMany(x => x.GetComponents<Collider>()))
            {
                if (!collider.enabled || (collider.isTrigger && query == QueryTriggerInteraction.Ignore))
                {
                    continue;
                }
                var center = collider.transform.TransformPoint(collider.LocalCenter);
                // Each collider is treated as a world-aligned box, ignoring rotation, and a
                // capsule as its bounding box; Unity tests the true rotated shape.
                var half = Vector3.Scale(collider.transform.lossyScale, collider.LocalSize) / 2;
                if (Enter(ray, center, half, out float distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = collider, distance = distance, point = ray.origin + ray.direction * distance });
                }
            }
            return hits.OrderBy(x => x.distance);
        }

        /// <summary>Where the ray enters the box (slab test), 0 when it starts inside.</summary>
        private static bool Enter(Ray ray, Vector3 center, Vector3 half, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
            float[] max = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        near = float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray starting inside a box hits it at distance 0 here; Unity's Raycast does not
            // report colliders containing the origin.
            distance = near;
            return near <= far;
        }
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;

        /// <summary>The first camera tagged MainCamera, else the first camera made.</summary>
        public static Camera main
        {
            get
            {
                var cameras = GameObject.all.Where(x => x.activeInHierarchy).Select(x => x.GetComponent<Camera>()).Where(x => x != null && x.enabled).ToList();
                // Unity returns null when no enabled camera is tagged MainCamera rather than
                // falling back.
                return cameras.FirstOrDefault(x => x.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }

        /// <summary>
        /// Pixel coordinates become world x and y with a fixed +z direction; Unity projects through
        /// the camera's position, rotation and field of view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), new Vector3(0, 0, 1));
    }
}
