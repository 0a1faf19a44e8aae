// Stand-in for DG.Tweening and Svelto, which the game only imports: each namespace is declared with one placeholder type.
namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}

namespace Svelto.Tasks
{
    internal static class NamespaceMarker
    {
    }
}

namespace Svelto.Tasks.ExtraPlatforms
{
    internal static class NamespaceMarker
    {
    }
}

namespace Svelto.DataStructures
{
    internal static class NamespaceMarker
    {
    }
}
