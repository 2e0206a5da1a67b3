// Stand-in: the maker's Dorvodor.IQ.AlphaControls.BusyIndicator namespace (imported, nothing used).
// The internal class makes the namespace exist in the assembly, so the using directive binds.
namespace Dorvodor.IQ.AlphaControls.BusyIndicator
{
    internal static class NamespaceMarker
    {
    }
}
