// Plain stand-in for the Unity engine: Ray, RaycastHit, colliders and Physics.Raycast (only what the game calls).
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        /// <summary>The direction is normalized.</summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box of the given size around center, in the object's local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>Only switched on and off here; raycasts do not see it.</summary>
    public class CapsuleCollider : Collider
    {
    }

    public static class Physics
    {
        /// <summary>
        /// Nearest enabled BoxCollider, on a live scene object active in hierarchy whose layer is in layerMask, hit
        /// within maxDistance. A ray starting inside a box does not hit it, as in Unity.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (GameObject go in Host.objects)
            {
                if (go.isPrefab || ((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    float d;
                    if (box.enabled && Hit(box, ray, out d) && d <= maxDistance && d < best)
                    {
                        best = d;
                        hitInfo.collider = box;
                        hitInfo.distance = d;
                        hitInfo.point = ray.GetPoint(d);
                    }
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Slab test in the box's local space, where the ray keeps its world parameter.</summary>
        static bool Hit(BoxCollider box, Ray ray, out float distance)
        {
            distance = 0f;
            Transform t = box.transform;
            Vector3 scale = t.lossyScale;
            if (scale.x == 0f || scale.y == 0f || scale.z == 0f)
            {
                return false;
            }
            Quaternion inverse = Quaternion.Inverse(t.rotation);
            Vector3 o = Transform.Divide(inverse * (ray.origin - t.position), scale);
            Vector3 d = Transform.Divide(inverse * ray.direction, scale);
            Vector3 half = box.size * 0.5f;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), c = At(box.center, i), h = Math.Abs(At(half, i));
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < c - h || oi > c + h)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (c - h - oi) / di, t2 = (c + h - oi) / di;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            distance = enter;
            return enter >= 0f && enter <= exit;
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }
}
