// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Resources.Load over placeholder JSON assets (Assets/Resources/<path>.json: prefabs, ScriptableObjects, clips) and ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true
        };

        // a prefab: an inactive template GameObject outside the scene (give it to Object.Instantiate)
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // GameObject or Object: a prefab; another type (a ScriptableObject, AudioClip): the JSON deserialized
        // into it; null when missing; cached
        public static Object Load(string path, Type systemTypeInstance)
        {
            bool asset = systemTypeInstance != typeof(Object) && systemTypeInstance != typeof(GameObject);
            string key = (asset ? systemTypeInstance.FullName : "prefab") + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            string file = Path.Combine(Engine.AssetsPath, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string text = File.ReadAllText(file);
            if (asset)
            {
                found = (Object)JsonSerializer.Deserialize(text, systemTypeInstance, jsonOptions);
                found.name = Path.GetFileName(path);
            }
            else
            {
                using (JsonDocument doc = JsonDocument.Parse(text))
                {
                    found = Prefabs.Build(doc.RootElement);
                }
            }
            cache[key] = found;
            return found;
        }

        internal static void Clear()
        {
            cache.Clear();
        }
    }
}
