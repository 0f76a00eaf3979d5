// Stand-in for the avatar library (UniVRM10, VRM10, VRM, VRMShaders): the loader reads a .vrm
// file's glTF node tree, names and children, into a hierarchy of game objects under a
// Vrm10Instance; expressions keep their weights. Meshes, materials and bones are not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace UniVRM10
{
    public enum ExpressionPreset { happy, angry, sad, relaxed, surprised, aa, ih, ou, ee, oh, blink, neutral }

    public readonly struct ExpressionKey
    {
        public readonly ExpressionPreset Preset;

        private ExpressionKey(ExpressionPreset preset) { Preset = preset; }

        public static ExpressionKey CreateFromPreset(ExpressionPreset preset) => new ExpressionKey(preset);
    }

    public class Vrm10RuntimeExpression
    {
        internal readonly Dictionary<ExpressionKey, float> weights = new Dictionary<ExpressionKey, float>();

        public void SetWeight(ExpressionKey key, float weight) => weights[key] = weight;
    }

    public class Vrm10Runtime
    {
        public Vrm10RuntimeExpression Expression { get; } = new Vrm10RuntimeExpression();
    }

    public class Vrm10Instance : MonoBehaviour
    {
        public Vrm10Runtime Runtime { get; } = new Vrm10Runtime();
    }
}

namespace UniVRM10.VRM10Viewer
{
    public class VRM10Blinker : MonoBehaviour
    {
        public bool Enabled;
    }

    /// <summary>
    /// VRM10AutoExpression and VRM10AIUEO have empty bodies here, and VRM10Blinker's Enabled flag
    /// drives nothing. So no expression weight changes on its own, unlike the viewer sample's
    /// components, which set expression weights every frame.
    /// </summary>
    public class VRM10AutoExpression : MonoBehaviour { }

    public class VRM10AIUEO : MonoBehaviour { }
}

namespace VRM10
{
    public static class Vrm10
    {
        /// <summary>Reads a binary glTF (.vrm) file: its JSON chunk's scene nodes become the
        /// children of a new game object named after the file.</summary>
        public static UniVRM10.Vrm10Instance LoadPath(string path)
        {
            var bytes = File.ReadAllBytes(path);
            if (bytes.Length < 20 || Encoding.ASCII.GetString(bytes, 0, 4) != "glTF" || Encoding.ASCII.GetString(bytes, 16, 4) != "JSON")
            {
                throw new InvalidDataException("not a binary glTF file: " + path);
            }
            // Bytes 12 to 15 hold the JSON chunk's length, and its data starts at byte 20, as in
            // the binary glTF layout. The buffers and images after that chunk are never read.
            using var json = JsonDocument.Parse(new ReadOnlyMemory<byte>(bytes, 20, BitConverter.ToInt32(bytes, 12)));
            var nodes = json.RootElement.GetProperty("nodes");
            var root = new GameObject(Path.GetFileNameWithoutExtension(path));
            var scenes = json.RootElement.GetProperty("scenes");
            var scene = json.RootElement.TryGetProperty("scene", out var index) ? index.GetInt32() : 0;
            foreach (var node in scenes[scene].GetProperty("nodes").EnumerateArray())
            {
                AddNode(nodes, node.GetInt32(), root.transform);
            }
            return root.AddComponent<UniVRM10.Vrm10Instance>();
        }

        private static void AddNode(JsonElement nodes, int index, Transform parent)
        {
            var node = nodes[index];
            var go = new GameObject(node.TryGetProperty("name", out var name) ? name.GetString() : "node" + index);
            go.transform.SetParent(parent, false);
            if (node.TryGetProperty("children", out var children))
            {
                foreach (var child in children.EnumerateArray())
                {
                    AddNode(nodes, child.GetInt32(), go.transform);
                }
            }
        }
    }
}

namespace VRM
{
    public static class VRMUtility
    {
        public static void AddComponent(GameObject go, RuntimeAnimatorController controller) =>
            go.AddComponent<Animator>().runtimeAnimatorController = controller;
    }
}

namespace VRMShaders
{
    public static class UniversalRendererSetter
    {
        /// <summary>Nothing is rendered here.</summary>
        public static void AssignUniversalRenderPipelineShader(GameObject go) { }
    }
}
