// Plain stand-in for the Unity engine: camera, sprites, animator, audio, particles, curves, GUI and
// the attributes the scripts name. They hold their state for a host to read; nothing is drawn or
// heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        // There is no screen: the host sets its size in pixels.
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        /// <summary>
        /// The first enabled camera on an object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera")
                        return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Orthographic: the screen corners are the corners of the view, at depth z along the
        /// camera's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * orthographicSize * aspect, (position.y / pixelHeight * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Animator : Behaviour
    {
        // Stand-in only: the state last asked for by Play.
        public string currentState;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>
        /// Leaves a playing one-shot source in the scene at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Linear between keys, clamped outside them.
    /// </summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class GUI
    {
        // No GUI is drawn here, so no button is ever pressed.
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    public sealed class WaitForFixedUpdate
    {
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}

namespace UnityEngine.UI
{
    // Stand-in: the scripts only name this namespace.
    internal class StandIn
    {
    }
}

namespace UnityEngine.Events
{
    // Stand-in: the scripts only name this namespace.
    internal class StandIn
    {
    }
}
