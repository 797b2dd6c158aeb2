// Stand-in for Unity's cameras, layers and ray casts against box and sphere colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera tagged "MainCamera" on an active object.
        /// </summary>
        public static Camera main
        {
            get { return Engine.Find<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public void ResetFieldOfView()
        {
            fieldOfView = 60f;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float x = (position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; private set; }

        public Vector3 direction { get; private set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        private static readonly List<string> _names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        /// <summary>
        /// Unity's built-in layers, then the game's own from 8 up in the order they are first
        /// named.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            // A name that is not yet listed is added here and gets a new index, the first being 8;
            // Unity instead returns -1 for a layer name it does not know.
            if (!_names.Contains(layerName))
            {
                _names.Add(layerName);
            }
            return _names.IndexOf(layerName);
        }
    }

    public abstract class Collider : Component
    {
        public Vector3 center;

        /// <summary>
        /// Distance along the ray to the surface, or -1 when missed.
        /// </summary>
        internal abstract float Cast(Ray ray);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float Cast(Ray ray)
        {
            Vector3 s = transform.lossyScale;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = Quaternion.Inverse(transform.rotation) * ray.direction;
            float[] origin = { o.x, o.y, o.z };
            float[] dir = { d.x / s.x, d.y / s.y, d.z / s.z };
            float[] half = { size.x / 2f, size.y / 2f, size.z / 2f };
            float near = 0f;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f)
                {
                    if (Math.Abs(origin[i]) > half[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i];
                float t2 = (half[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Cast(Ray ray)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 m = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(m, ray.direction);
            float c = Vector3.Dot(m, m) - r * r;
            float disc = b * b - c;
            if (disc < 0f || (c > 0f && b > 0f))
            {
                return -1f;
            }
            return Math.Max(0f, -b - (float)Math.Sqrt(disc));
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider of an active object on a layer in the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Engine.Find<Collider>())
            {
                // A ray that starts inside a box or sphere hits it at distance 0 in this stub,
                // while Unity's Raycast does not report a collider that the ray starts inside.
                float t = (layerMask & (1 << c.gameObject.layer)) != 0 ? c.Cast(ray) : -1f;
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
