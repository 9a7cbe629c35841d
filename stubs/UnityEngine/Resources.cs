// Stand-in for Unity's Resources and TextAsset (UnityEngine): assets the host registered by name, else
// a text file Resources/<name>.* beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Engine
    {
        // Makes Resources.Load(name) return the asset until the next Reset.
        public static void RegisterResource(string name, Object asset) { Resources.registered[name] = asset; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        static Resources() { Engine.Resetting += registered.Clear; }

        public static Object Load(string path)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset))
                return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
                return null;
            Array.Sort(files, StringComparer.Ordinal);
            return new TextAsset(File.ReadAllBytes(files[0])) { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        // Decoded as UTF-8 unless a byte-order mark says otherwise; the mark itself is dropped.
        public string text { get { return new StreamReader(new MemoryStream(data)).ReadToEnd(); } }
    }
}
