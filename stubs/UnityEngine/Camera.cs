// Stand-in for UnityEngine.Camera (headless engine stand-in: nothing renders, but the screen/viewport/world projection maths is real).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{

    public sealed class Camera : Behaviour
    {
        float m_FieldOfView = 60f;

        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); } }

        /// <summary>Width over height of the camera's part of the screen.</summary>
        public float aspect { get { return pixelHeight > 0 ? pixelWidth / (float)pixelHeight : 1f; } }

        /// <summary>The camera's part of the screen: all of it.</summary>
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        // ---- the cameras ----

        /// <summary>The first enabled camera tagged "MainCamera" on an active object of the loaded scenes.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>The enabled cameras on active objects, in drawing order (by depth, then creation), as Unity lists them.</summary>
        public static Camera[] allCameras { get { return Live().ToArray(); } }

        static List<Camera> Live() { return Engine.Live<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToList(); }

        // ---- projection ----

        float TanHalf { get { return (float)Math.Tan(m_FieldOfView * 0.5 * Math.PI / 180.0); } }

        /// <summary>The camera-space point (x right, y up, z forward) on the plane z = depth through a viewport point.</summary>
        Vector3 ViewportToLocal(float vx, float vy, float z)
        {
            float nx = 2f * vx - 1f, ny = 2f * vy - 1f;
            float t = TanHalf;
            return new Vector3(nx * t * aspect * z, ny * t * z, z);
        }

        Vector3 LocalToViewport(Vector3 local)
        {
            float t = TanHalf, z = local.z == 0 ? 1e-7f : local.z;
            return new Vector3((local.x / (z * t * aspect) + 1f) * 0.5f, (local.y / (z * t) + 1f) * 0.5f, local.z);
        }

        Vector3 ToWorld(Vector3 local) { return transform.position + transform.rotation * local; }
        Vector3 ToLocal(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0 ? 0 : (p.x - r.x) / r.width, r.height == 0 ? 0 : (p.y - r.y) / r.height, p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        /// <summary>A ray from the near plane through the viewport point.</summary>
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToLocal(v.x, v.y, nearClipPlane);
            Vector3 origin = ToWorld(near);
            Vector3 dir = transform.rotation * near;
            return new Ray(origin, dir);
        }

        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }

        /// <summary>z of the result is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 world) { return LocalToViewport(ToLocal(world)); }
        public Vector3 WorldToScreenPoint(Vector3 world) { return ViewportToScreenPoint(WorldToViewportPoint(world)); }
    }
}
