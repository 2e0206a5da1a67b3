// Stand-in for the namespace Dorvodor.IQ.Common.TouchControls of the maker's utility library. The
// controls part imports it but uses none of its types; this keeps the import valid.
namespace Dorvodor.IQ.Common.TouchControls
{
    internal static class NamespaceMarker
    {
    }
}
