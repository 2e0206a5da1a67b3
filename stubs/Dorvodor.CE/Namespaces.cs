// Stand-in for the maker's Dorvodor.CE root and the CE namespaces the project imports without using a type from them.
using System;

namespace Dorvodor.CE
{
    public static class EnvironmentEx
    {
        public static string NewLine
        {
            get { return Environment.NewLine; }
        }
    }
}

namespace Dorvodor.CE35
{
}

namespace Dorvodor.CE.Runtime.InteropServices
{
}

namespace Dorvodor.CE.Windows.Forms.Native
{
}
