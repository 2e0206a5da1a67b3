// Stand-in for Dorvodor.IQ.Common.RECT (the maker's utility library): the Win32 rectangle for P/Invoke.
using System.Runtime.InteropServices;

namespace Dorvodor.IQ.Common
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
