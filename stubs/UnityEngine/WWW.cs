// Stand-in for Unity's UnityEngine (the engine is not rebuilt): WWW, reading a local file (path or file:// url) at once.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        public readonly string url;
        public readonly byte[] bytes;
        public readonly string error;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                bytes = new byte[0];
                error = "Cannot open " + url;
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }
}
