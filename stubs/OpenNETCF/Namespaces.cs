// Stand-in for the OpenNETCF namespaces the code imports but takes nothing from
// (OpenNETCF, OpenNETCF.Net, OpenNETCF.Windows.Forms, OpenNETCF.Extensions).
namespace OpenNETCF
{
    internal static class NamespaceMarker
    {
    }
}

namespace OpenNETCF.Net
{
    internal static class NamespaceMarker
    {
    }
}

namespace OpenNETCF.Windows.Forms
{
    internal static class NamespaceMarker
    {
    }
}

namespace OpenNETCF.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
