// Stand-in for the UnityEngine.UI namespace: some scripts import it, none uses its types.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
