// Stands in for the Unity engine: assets loaded by path from the Resources folder beside the build.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>The file at that path, named without its extension; null where there is none.</summary>
        public static Object Load(string path)
        {
            string folder = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                return LoadFile(file);
            return null;
        }

        /// <summary>
        /// Only the first file with that name is tried, so a same-named file of another type gives
        /// null here, where Unity returns the asset of type T.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>Each file in that folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            string folder = Path.Combine(Root, path);
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    T asset = LoadFile(file) as T;
                    if (asset != null) found.Add(asset);
                }
            }
            return found.ToArray();
        }

        static Object LoadFile(string file)
        {
            Object asset;
            if (loaded.TryGetValue(file, out asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".json":
                    asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                    break;
                case ".wav":
                    // RIFF header: byte rate at offset 28; the data chunk follows the format chunk.
                    byte[] wav = File.ReadAllBytes(file);
                    int at = 12;
                    while (at + 8 <= wav.Length && BitConverter.ToInt32(wav, at) != 0x61746164) at += 8 + BitConverter.ToInt32(wav, at + 4);
                    asset = new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, at + 4) / BitConverter.ToInt32(wav, 28) };
                    break;
                case ".png":
                    // This Sprite holds only its name; unlike Unity, no image data is loaded.
                    asset = new Sprite { name = name };
                    break;
                case ".prefab":
                    // A template outside the scene, one component type a line.
                    var template = new GameObject(name, false);
                    foreach (string line in File.ReadAllLines(file))
                        if (line.Trim().Length > 0) template.AddComponent(FindType(line.Trim()));
                    asset = template;
                    break;
            }
            loaded[file] = asset;
            return asset;
        }

        static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type type in assembly.GetTypes())
                    if (type.FullName == name) return type;
            throw new TypeLoadException(name);
        }
    }
}
