// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Screen, a 1920x1080 TV screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }
}
