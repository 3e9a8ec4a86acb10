// Stand-in for the game engine (UnityEngine): cameras, renderers, particles, animators, audio,
// text meshes, canvases and the UI's Text and Image (UnityEngine.UI). They keep the state the
// game sets; sounds played are written to Player.log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public static Camera current { get; internal set; }

        /// <summary>A point is in view when it maps inside the screen through the orthographic box.</summary>
        internal bool Sees(Vector3 point)
        {
            var p = RectTransformUtility.WorldToScreenPoint(this, point);
            return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
        }
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;
        public Material material => own ??= new Material();
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public void Play() => playing = true;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("played " + (clip ? clip.name : "nothing"));
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public static class RenderSettings
    {
        public static Color fogColor;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public static class RectTransformUtility
    {
        /// <summary>Maps a point through the camera's orthographic box to screen pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            var p = Quaternion.Inverse(cam.transform.rotation) * (worldPoint - cam.transform.position);
            float high = cam.orthographicSize, wide = high * Screen.width / Screen.height;
            return new Vector2((p.x / wide + 1f) / 2f * Screen.width, (p.y / high + 1f) / 2f * Screen.height);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }
}
