// Stand-in for Unity's UnityEngine.SceneManagement (the engine is not rebuilt): placeholder scenes from Assets/Scenes/<name>.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static readonly List<string> loaded = new List<string>();

        // {"objects":[ prefab-format objects ]} placed in the scene at once; Single first unloads the
        // placeholder scenes loaded before (objects made by code stay)
        static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (string s in loaded.ToArray())
                {
                    Unload(s);
                }
            }
            string file = Path.Combine(Engine.AssetsPath, "Scenes", sceneName + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonElement e in doc.RootElement.GetProperty("objects").EnumerateArray())
                {
                    GameObject go = Prefabs.Build(e);
                    go.scene = sceneName;
                    Engine.AddToScene(go);
                }
            }
            loaded.Add(sceneName);
        }

        // the scene is loaded at the start of the next frame; then isDone and `completed`
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.work = () => LoadScene(sceneName, mode);
            Engine.operations.Add(op);
            return op;
        }

        // the scene's objects are destroyed at once; the operation is done on the next frame
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Unload(sceneName);
            AsyncOperation op = new AsyncOperation();
            Engine.operations.Add(op);
            return op;
        }

        static void Unload(string sceneName)
        {
            foreach (GameObject go in Engine.sceneObjects.ToArray())
            {
                if (go.transform.parent == null && go.scene == sceneName)
                {
                    Engine.DestroyNow(go);
                }
            }
            loaded.Remove(sceneName);
        }

        internal static void Clear()
        {
            loaded.Clear();
        }
    }
}
