// Stand-in for the Unity engine: a plain replacement, written from this project's calls, that lets
// the scripts run outside Unity. Materials, renderers, the camera, ray casts and sound; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A blank texture: nothing is drawn, so no pixels are kept.
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture2D mainTexture;

        public Material() { }

        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            mainTexture = source.mainTexture;
        }

        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color color) ? color : default;
    }

    public class Renderer : Component
    {
        Material instance;
        Renderer owner;

        // Each renderer, copies included, gets its own material on first use.
        public Material material
        {
            get
            {
                if (owner != this)
                {
                    instance = instance == null ? new Material() : new Material(instance);
                    owner = this;
                }
                return instance;
            }
        }

        public Bounds bounds => transform.box;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Looks along +Z from its position, 60 degrees high, over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => FindObjectOfType<Camera>();

        static float focal => Screen.height / 2f / MathF.Tan(MathF.PI / 6);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width / 2f + d.x / d.z * focal, Screen.height / 2f + d.y / d.z * focal, d.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray
        {
            origin = transform.position,
            direction = new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1)
        };
    }

    public class Collider : Component
    {
        public Bounds bounds => transform.box;
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest collider box that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (Collider collider in EngineHost.All<Collider>())
            {
                Bounds b = collider.bounds;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (b.center[i] - b.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    float t2 = (b.center[i] + b.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AudioClip : Object { }

    /// <summary>The speaker writes a line naming what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {name} plays {clip.name}");
    }
}
