// Stand-in for the game engine's assets, animation, audio and rendering components (UnityEngine).
// Nothing is drawn, blended or played: the Animator keeps its parameters and the state last
// played, an asset bundle holds no assets, the audio mixer keeps its exposed floats.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips, Head }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Renderer : Component
    {
        private Material ownMaterial;

        public bool enabled = true;

        /// <summary>This renderer's own material.</summary>
        public Material material { get => ownMaterial ??= new Material(); set => ownMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour { }

    public class ParticleSystem : Component { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false by itself
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private string state = "";

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Playables.PlayableGraph playableGraph => default;

        /// <summary>
        /// .NET randomizes string hashes per process, so the same name hashes differently from one
        /// run to the next. Unity's hash of a name stays the same.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => state = stateName;
        /// <summary>
        /// This is always false because CrossFade switches the state at once, unlike Unity, where a
        /// crossfade takes time and reports a transition meanwhile.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = StringToHash(state) };

        private T Get<T>(string name) => parameters.TryGetValue(name, out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => Get<float>(name);
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle();
        public static AssetBundle LoadFromFile(string path) => new AssetBundle();

        public T LoadAsset<T>(string name) where T : Object => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>The player has no Resources folder here.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => null;
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) { }
        public static void Label(Rect position, string text) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>Reads the exposed parameters, one "name value" line each, from a mixer asset file.</summary>
        public AudioMixer(string assetPath)
        {
            name = Path.GetFileNameWithoutExtension(assetPath);
            foreach (var line in File.ReadAllLines(assetPath))
            {
                var parts = line.Split(' ');
                exposed[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            }
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name))
            {
                return false;
            }
            exposed[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.Playables
{
    public struct Playable
    {
        public Playable GetInput(int inputIndex) => default;
        public float GetInputWeight(int inputIndex) => 0;
        public void SetInputWeight(int inputIndex, float weight) { }
        public void ConnectInput(int inputIndex, Playable sourcePlayable, int sourceOutputIndex, float weight = 0) { }
        public void DisconnectInput(int inputPort) { }
        public bool IsValid() => false;
    }

    public struct PlayableOutput
    {
        public Playable GetSourcePlayable() => default;
    }

    public struct PlayableGraph
    {
        public PlayableOutput GetOutput(int index) => default;
        public void Play() { }
        public void Evaluate(float deltaTime) { }
    }
}

namespace UnityEngine.Animations
{
    public struct AnimationClipPlayable
    {
        public static AnimationClipPlayable Create(Playables.PlayableGraph graph, AnimationClip clip) => default;

        public void SetDuration(double value) { }

        public static implicit operator Playables.Playable(AnimationClipPlayable playable) => default;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The code imports this namespace and calls nothing of it.</summary>
    public class UnityWebRequest { }
}
