// Stand-in for GSDK platform namespaces (not served / not rebuilt) that the game imports and never uses: each only exists.
namespace GSDK
{
    // 只为让被 using 的命名空间存在
    internal static class NamespacePlaceholder
    {
    }
}

namespace GCFG
{
    // 只为让被 using 的命名空间存在
    internal static class NamespacePlaceholder
    {
    }
}

namespace UGCF
{
    // 只为让被 using 的命名空间存在
    internal static class NamespacePlaceholder
    {
    }
}

namespace un
{
    // 只为让被 using 的命名空间存在
    internal static class NamespacePlaceholder
    {
    }
}

namespace Assets.Script.GSDK.Manager
{
    // 只为让被 using 的命名空间存在
    internal static class NamespacePlaceholder
    {
    }
}
