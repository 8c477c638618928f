// Stand-in for Unity's UnityEngine (the engine is not rebuilt): UnityEngine.UI and UnityEngine.Events, imported but unused.
namespace UnityEngine.UI
{
    // a namespace needs a type for `using UnityEngine.UI;` to compile
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Events
{
    // a namespace needs a type for `using UnityEngine.Events;` to compile
    internal static class Placeholder
    {
    }
}
