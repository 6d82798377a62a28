// Stand-in for the Unity engine's components and assets that the scripts use: Animator,
// StateMachineBehaviour, ParticleSystem, Light, Camera, Renderer, LineRenderer, Material, Shader,
// AudioSource, AudioClip and AudioListener. Nothing is drawn or heard: each keeps what it was told,
// for the engine's part to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class ScriptableObject : Object
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public string playedState { get; private set; }

        public void Play(string stateName) => playedState = stateName;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;

        /// <summary>
        /// The trigger stays set, where Unity resets one once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;

        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0;

        // Reads a bool or a trigger that was set.
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Renderer : Behaviour
    {
        Material m_Material;

        public Material material => m_Material ??= new Material(null);
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        /// <summary>
        /// The shader is ignored, where Unity's material takes it as its shader.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public Color color { get; set; } = Color.white;

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var value) ? value : 0;
    }

    // No shader ships: one is found once a placeholder of that name has been made.
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

        public Shader(string name)
        {
            this.name = name;
            loaded[name] = this;
        }

        public static Shader Find(string name) => loaded.TryGetValue(name, out var shader) ? shader : null;

        /// <summary>
        /// Ids count up from 1 in order of first request; Unity gives other numbers, though also
        /// one fixed id per name in a run.
        /// </summary>
        public static int PropertyToID(string name)
        {
            if (!propertyIds.TryGetValue(name, out int id))
                propertyIds[name] = id = propertyIds.Count + 1;
            return id;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> playedClips { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("AudioSource " + gameObject.name + " plays " + clip.name);
            playedClips.Add(clip);
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }
}
