// Stand-in for Unity's UnityEngine (the engine is not rebuilt): WWW, reading a local file (path or file:// url) at once.
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public readonly byte[] bytes;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                bytes = new byte[0];
            }
        }

        public bool isDone
        {
            get { return true; }
        }
    }
}
