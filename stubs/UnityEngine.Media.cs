// Plain stand-in for the Unity engine's audio, renderers, sprites, textures, materials and particles: nothing is
// drawn or heard; AudioSource.Play prints what would be heard ("audio <clip> <length>s").
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples => (int)(length * frequency);
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };
        /// <summary>Host side: a blank placeholder clip of the given seconds.</summary>
        public static AudioClip Create(string name, float seconds) => new AudioClip { name = name, length = seconds };
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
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
        public void PlayOneShot(AudioClip c) => Announce(c, volume);
        public void PlayOneShot(AudioClip c, float volumeScale) => Announce(c, volume * volumeScale);
        public void Stop() { playing = paused = false; time = 0; }
        public void Pause() => paused = playing;
        public void UnPause() => paused = false;

        internal override void Tick()
        {
            if (!isPlaying || AudioListener.pause || clip == null) return;
            time += Time.unscaledDeltaTime * pitch;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else { playing = false; time = 0; }
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public Material sharedMaterial { get => material; set => material = value; }
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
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
        public float startWidth = 1, endWidth = 1, widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] ps) { positionCount = ps.Length; ps.CopyTo(points, 0); }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1;
        public bool emitting = true;
        public void Clear() { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public Material() { }
        public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
        public Material(Shader s) { shader = s; }
        public void SetFloat(string property, float value) { }
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
        public void SetTexture(string property, Texture value) { if (property == "_MainTex") mainTexture = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>Nothing is drawn, so the pixels read are blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "sprite" };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = "sprite" };
        /// <summary>Host side: a blank placeholder sprite.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name, rect = new Rect(0, 0, 100, 100) };
    }

    /// <summary>Keeps whether it plays and its emission rate; no particles are made.</summary>
    public class ParticleSystem : Component
    {
        bool playing;
        float rate = 10;
        bool emitting = true;
        public bool playOnAwake = true;
        public Color startColor = Color.white;
        public float startSize = 1, startSpeed = 1, startLifetime = 1;

        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
        public void Pause() => playing = false;
        public void Clear() { }
        public void Emit(int count) { }
        public float emissionRate { get => rate; set => rate = value; }
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        internal override void OnWake() { if (playOnAwake) playing = true; }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            /// <summary>As in Unity, the same value as constantMax.</summary>
            public float constant { get => constantMax; set => constantMax = value; }
            public MinMaxCurve(float value) { constant = constantMin = constantMax = value; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve(value);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
            public MinMaxCurve rateOverTime { get => new MinMaxCurve(system.rate); set => system.rate = value.constant; }
            public float rateOverTimeMultiplier { get => system.rate; set => system.rate = value; }
            public MinMaxCurve rate { get => rateOverTime; set => rateOverTime = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem s) { system = s; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
            public MinMaxCurve startSize { get => system.startSize; set => system.startSize = value.constant; }
            public MinMaxCurve startSpeed { get => system.startSpeed; set => system.startSpeed = value.constant; }
            public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value.constant; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float fill = 1;
        public Sprite sprite, overrideSprite;
        public Type type;
        public bool preserveAspect;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : Events.UnityEvent<float> { }
        float current;
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        public RectTransform fillRect, handleRect;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue { get => Mathf.InverseLerp(minValue, maxValue, current); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
    }
}
