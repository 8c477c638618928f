// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Application and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        LinuxPlayer = 13
    }

    public static class Application
    {
        static string savePath;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(Engine.AssetsPath, "StreamingAssets"); }
        }

        // GAME_SAVE_DIR, else <current dir>/save; created when read
        public static string persistentDataPath
        {
            get
            {
                string p = savePath ?? Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(p))
                {
                    p = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                Directory.CreateDirectory(p);
                return p;
            }
            set { savePath = value; }
        }

        public static bool quitRequested;

        /// <summary>
        /// This only sets quitRequested for the host to read. Unity's Quit ends the player outside
        /// the editor.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
