// Stand-in for the Unity engine: animation, audio, rendering, settings and the inspector
// attributes, kept plain (nothing is drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredType;

        public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
    }

    /// <summary>Asset data: name and length are set by the host.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Maps a slot name of its base controller to a clip.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip clip;
                return clips.TryGetValue(name, out clip) ? clip : null;
            }
            set { clips[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Stores its parameters; the current state changes only by Play and Stop.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Always true in this stub; Unity reports false until the Animator has been initialised.
        /// </summary>
        public bool isInitialized { get { return true; } }

        /// <summary>
        /// A trigger stays true here until set again, since nothing consumes it; Unity resets a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public int GetInteger(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (int)value : 0;
        }

        public bool GetBool(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) && (bool)value;
        }

        /// <summary>
        /// layerIndex is ignored in this stub, and parameter values never move the state, unlike
        /// Unity's state machine.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }

        public void Play(string stateName) { state = stateName; }
        public void Stop() { state = null; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float playingUntil = -1;

        /// <summary>Playing for the clip's length.</summary>
        public bool isPlaying { get { return Time.time < playingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            playingUntil = Math.Max(playingUntil, Time.time + clip.length);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color = Color.white;

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool enabledValue = true;
        Material materialValue;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        /// <summary>This renderer's own material.</summary>
        public Material material
        {
            // Creates an empty Material on first read; Unity instead hands out a copy of the
            // renderer's shared material.
            get { return materialValue ?? (materialValue = new Material()); }
            set { materialValue = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class RawImage : Behaviour
    {
        public Rect uvRect;
    }
}
