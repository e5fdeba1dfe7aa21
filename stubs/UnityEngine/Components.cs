// Engine stand-in: animation, particles, sound, camera, renderers and textures. Sound and drawing
// are plain holders: playing and drawing are the device's and renderer's part and are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    /// <summary>Play and CrossFade start a state by name; a state lasts one second unless the host
    /// gives it another length, as an animation clip would.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
        [NonSerialized] string state = "Idle";
        [NonSerialized] float stateStart;
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The state playing now, for the host's screen.</summary>
        public string CurrentState { get { return state; } }
        public IEnumerable<KeyValuePair<string, bool>> Bools { get { return bools; } }

        float Length { get { return stateLengths.TryGetValue(state, out float length) ? length : 1f; } }

        public void Play(string stateName) { Begin(stateName, 0f); }

        /// <summary>
        /// CrossFade here jumps straight into the state, ignoring the transition duration and
        /// layer, where Unity blends into it over normalizedTransitionDuration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            Begin(stateName, normalizedTimeOffset);
        }

        void Begin(string stateName, float normalizedTime)
        {
            state = stateName;
            stateStart = Time.time - normalizedTime * Length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // fullPathHash here is the .NET hash of the bare state name, so it will not equal
            // Unity's Animator.StringToHash of the full path such as "Base Layer.Idle".
            return new AnimatorStateInfo { fullPathHash = state.GetHashCode(), normalizedTime = (Time.time - stateStart) / Length };
        }

        /// <summary>
        /// This stores any name, while Unity warns about and ignores a parameter that its
        /// controller lacks.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    /// <summary>Plays from creation or Play until its lifetime runs out, as a non-looping effect.</summary>
    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;
        public float startLifetime = 1f;
        public float shapeAngle = 25f;
        [NonSerialized] bool playing;
        [NonSerialized] float playStart;

        internal override void OnAwake() { Play(false); }

        public bool isPlaying { get { return playing && Time.time - playStart < startLifetime; } }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.playing = true;
                ps.playStart = Time.time;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = false;
        }

        /// <summary>Removes the particles shown; nothing is drawn here.</summary>
        public void Clear(bool withChildren = true) { }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve { constant = value }; }
        }

        /// <summary>Writes through to its system, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float startSpeedMultiplier { get { return system.startSpeed; } set { system.startSpeed = value; } }
            public MinMaxCurve startLifetime { get { return system.startLifetime; } set { system.startLifetime = value.constant; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public float angle { get { return system.shapeAngle; } set { system.shapeAngle = value; } }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        [NonSerialized] bool playing;
        /// <summary>
        /// isPlaying stays true until Stop, even with no clip set, whereas Unity's turns false when
        /// the clip ends or when there is none.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
        /// <summary>
        /// These keep no pixel data here, where Unity copies screen pixels into the texture and
        /// uploads them on Apply.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }
}
