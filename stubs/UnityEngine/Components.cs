// Stand-in for the Unity engine: the built-in components the scripts use, and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<int, float> weights = new Dictionary<int, float>();
        /// <summary>
        /// Play is empty here, whereas Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName) { }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;
        public float GetLayerWeight(int layer) => weights.TryGetValue(layer, out var w) ? w : 0f;
        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.weights = new Dictionary<int, float>(weights);
            return copy;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collision
    {
        internal Collision(Transform transform) { this.transform = transform; }
        public Transform transform { get; }
    }

    public class Camera : Behaviour
    {
    }

    public class Material : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                // A prefab found on disk loads as an empty object named after the file, not with
                // its saved contents as in Unity.
                if (File.Exists(file + ".prefab")) asset = Engine.Prefab(Path.GetFileName(path));
                else if (File.Exists(file + ".mat")) asset = new Material { name = Path.GetFileName(path) };
                loaded[path] = asset;
            }
            return asset as T;
        }
    }
}
