// Plain stand-in for the Unity engine's audio (AudioClip, AudioSource), renderers (Renderer, SpriteRenderer,
// MeshRenderer, LineRenderer, TrailRenderer), Animation, Material, textures (Texture, TextureFormat, Texture2D,
// RenderTexture), Sprite, ParticleSystem, CanvasGroup, RectTransform and UnityEngine.UI (Graphic, MaskableGraphic,
// Image, Selectable, Button, Slider): nothing is drawn or heard; AudioSource.Play prints what would be heard
// ("audio <clip> <length>s").
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>Host side: a blank placeholder clip of the given seconds.</summary>
        public static AudioClip Create(string name, float seconds) => new AudioClip { name = name, length = seconds };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time;
        public bool loop, mute, playOnAwake;
        bool playing, paused;
        public bool isPlaying => playing && !paused;
        internal override void OnWake() { if (playOnAwake) Play(); }

        void Announce(AudioClip c, float vol)
        {
            if (c == null) return;
            Host.Print("audio " + c.name + " " + c.length.ToString("0.##", CultureInfo.InvariantCulture) + "s" + (mute || vol <= 0 ? " muted" : ""));
        }

        public void Play() { if (clip == null) return; playing = true; paused = false; time = 0; Announce(clip, volume); }
        public void Stop() { playing = paused = false; time = 0; }
        public void Pause() => paused = playing;
        public void UnPause() => paused = false;

        internal override void Tick()
        {
            if (!isPlaying || clip == null) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else { playing = false; time = 0; }
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public int sortingOrder, sortingLayerID;
        /// <summary>Seen when enabled, active, and its bounds fall partly inside Camera.main's view, in front of it.</summary>
        public bool isVisible
        {
            get
            {
                // Only Camera.main is tested here, unlike Unity, where a renderer counts as
                // visible when any camera, the scene view's included, sees it.
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 min = cam.WorldToViewportPoint(bounds.min), max = cam.WorldToViewportPoint(bounds.max);
                return max.x >= 0 && min.x <= 1 && max.y >= 0 && min.y <= 1 && max.z > 0;
            }
        }
        /// <summary>
        /// Unlike Unity, whose bounds enclose the drawn mesh or sprite, this stub gives a box the
        /// size of the lossy scale, centred on the transform's position.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>The legacy animation component: Play prints nothing and moves nothing.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public bool useWorldSpace = true;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Material() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipChain arguments are ignored, unlike Unity, which makes the texture in
        /// that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>Nothing is drawn, so the pixels read are blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Texture, rect and pivot are ignored, so the sprite has no image or size, unlike Unity,
        /// where they define both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = "sprite" };
        /// <summary>Host side: a blank placeholder sprite.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name };
    }

    /// <summary>Keeps whether it plays and its emission rate; no particles are made.</summary>
    public class ParticleSystem : Component
    {
        bool playing;
        float rate = 10;
        public bool playOnAwake = true;
        public Color startColor = Color.white;

        public bool isPlaying => playing;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
        public float emissionRate { get => rate; set => rate = value; }
        public EmissionModule emission => new EmissionModule(this);

        internal override void OnWake() { if (playOnAwake) playing = true; }

        public struct MinMaxCurve
        {
            public float constantMax;
            /// <summary>As in Unity, the same value as constantMax.</summary>
            public float constant { get => constantMax; set => constantMax = value; }
            public MinMaxCurve(float value) { constantMax = value; }
            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve(value);
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public MinMaxCurve rateOverTime { get => new MinMaxCurve(system.rate); set => system.rate = value.constant; }
            public MinMaxCurve rate { get => rateOverTime; set => rateOverTime = value; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Maps straight onto localPosition, unlike Unity, where anchoredPosition is measured from
        /// the anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }
}
