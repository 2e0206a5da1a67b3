// Stand-in for the maker's Dorvodor.CE root namespace.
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
