// Stand-in for the Unity engine: rendering, sound, cameras, colliders and text, kept as plain data
// that the player prints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
        }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The state last played; the stand-in's own, for the player.</summary>
        public string state = "";
        public float normalizedTime;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }
        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// The layer is ignored here, and normalizedTime is whatever Engine has advanced it to.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        public bool isPlaying;
        /// <summary>
        /// Play only raises isPlaying, and nothing here clears it again; in Unity it turns false
        /// once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000;
    }

    public class AudioListener : Behaviour { }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float farClipPlane = 1000;
        public int cullingMask = -1;
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
        /// <summary>
        /// Every camera is treated as orthographic and unrotated here; Unity uses the camera's full
        /// projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x - Screen.width / 2f) * unitsPerPixel, at.y + (p.y - Screen.height / 2f) * unitsPerPixel, at.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3((p.x - at.x) / unitsPerPixel + Screen.width / 2f, (p.y - at.y) / unitsPerPixel + Screen.height / 2f, p.z - at.z);
        }
    }

    /// <summary>Colliders are boxes of size around their transform.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored here: only a 2D collider whose box holds origin is hit, where
        /// Unity casts along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            GameObject hit = Engine.colliderAt(origin, true);
            return new RaycastHit2D { collider = hit ? hit.GetComponent<Collider2D>() : null };
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour
    {
        public float fade;
    }
}
