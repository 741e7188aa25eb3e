// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Resources. Text assets are
// read from files under the host's resource folders, GameObjects are the prefabs the host
// registered, and art (materials, meshes, textures, sounds...) loads as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data;
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public TextAsset(string text) { name = ""; data = Encoding.UTF8.GetBytes(text ?? ""); }
        public override string ToString() { return text; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public static class Resources
    {
        internal static readonly List<string> folders = new List<string>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static void Clear() { folders.Clear(); prefabs.Clear(); placeholders.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) {
                if (type.IsAssignableFrom(typeof(GameObject))) return prefab;
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset))) {
                string file = FindFile(path);
                if (file != null) return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            string key = type.FullName + ":" + path;
            Object asset;
            if (!placeholders.TryGetValue(key, out asset) || !asset) {
                // Any other type gives a blank object for any path, even one with no file, and the
                // same object again until it is destroyed; Unity's Resources.Load returns null
                // when nothing is at the path.
                asset = type == typeof(Shader) ? Shader.Find(path) : (Object)Activator.CreateInstance(type, true);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                placeholders[key] = asset;
            }
            return asset;
        }

        /// <summary>Text assets of every file in the folder and below it (prefabs registered below it too).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            if (typeof(T).IsAssignableFrom(typeof(GameObject)))
                found.AddRange(prefabs.Where(p => p.Key.StartsWith(path.TrimEnd('/') + "/")).OrderBy(p => p.Key).Select(p => p.Value as T));
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
                foreach (string folder in folders) {
                    string dir = Path.Combine(folder, path);
                    if (!Directory.Exists(dir)) continue;
                    foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
                        found.Add(new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)) as T);
                }
            return found.ToArray();
        }

        static string FindFile(string path)
        {
            foreach (string folder in folders) {
                string dir = Path.GetDirectoryName(Path.Combine(folder, path));
                string stem = Path.GetFileName(path);
                if (!Directory.Exists(dir)) continue;
                string file = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == stem)
                    .OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
                if (file != null) return file;
            }
            return null;
        }

        /// <summary>
        /// Does nothing, and UnloadUnusedAssets below unloads nothing either; Unity's UnloadAsset
        /// frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
