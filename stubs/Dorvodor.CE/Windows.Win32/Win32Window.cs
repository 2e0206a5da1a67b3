// Stand-in for the maker's Dorvodor.CE.Windows.Win32.Win32Window: edits a window's style bits through user32 where it exists.
using System;
using System.Runtime.InteropServices;

namespace Dorvodor.CE.Windows.Win32
{
    public static class Win32Window
    {
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;

        public static void UpdateWindowStyle(IntPtr hWnd, int removeStyles, int addStyles)
        {
            Update(hWnd, GWL_STYLE, removeStyles, addStyles);
        }

        public static void UpdateWindowStyleExtended(IntPtr hWnd, int removeStyles, int addStyles)
        {
            Update(hWnd, GWL_EXSTYLE, removeStyles, addStyles);
        }

        private static void Update(IntPtr hWnd, int index, int removeStyles, int addStyles)
        {
            // Mono and non-Windows hosts have no user32 window styles; the CE-only bits mean nothing there.
            if (hWnd == IntPtr.Zero || Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            try
            {
                int style = GetWindowLong(hWnd, index);
                SetWindowLong(hWnd, index, (style & ~removeStyles) | addStyles);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
