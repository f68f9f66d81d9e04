// Part of the stand-in for the Unity engine: Camera, with the perspective projection between the
// full screen (Screen.width x Screen.height pixels, origin bottom left) and the world. Rendering itself is inert.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera tagged "MainCamera" in the scene.</summary>
        public static Camera main => PlayerLoop.FindObjects(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));

        // camera space: x right, y up, z forward (distance in front of the camera); viewport: 0..1 across the screen
        Vector3 FromCamera(Vector3 local) => transform.position + transform.rotation * local;
        float TanHalfFov => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        Vector3 ViewportToCamera(Vector3 v)
        {
            float nx = v.x * 2 - 1, ny = v.y * 2 - 1, aspect = (float)Screen.width / Screen.height;
            return new Vector3(nx * TanHalfFov * aspect * v.z, ny * TanHalfFov * v.z, v.z);
        }
        static Vector3 ScreenToViewport(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

        /// <summary>The ray from the near plane (0.3 in front) through that screen point.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            var v = ScreenToViewport(p);
            var near = ViewportToCamera(new Vector3(v.x, v.y, 0.3f));
            return new Ray(FromCamera(near), transform.rotation * near);
        }
    }
}
