// Stand-in for the maker's Dorvodor.CE.Windows.Win32.Win32Window: edits a window's style bits through user32 where it exists;
// elsewhere (Mono) it gives the no-activate style its meaning: the window never takes the focus.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dorvodor.CE.Windows.Win32
{
    public static class Win32Window
    {
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_NOACTIVATE = 0x08000000;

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
            if (hWnd == IntPtr.Zero)
            {
                return;
            }
            // Mono and non-Windows hosts have no user32 window styles; of the CE-only bits only no-activate
            // changes what the user sees there.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                Form form = Control.FromHandle(hWnd) as Form;
                if (index == GWL_EXSTYLE && (addStyles & WS_EX_NOACTIVATE) != 0 && form != null)
                {
                    NoActivate(form);
                }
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

        /// <summary>
        /// A no-activate window leaves the focus where it is: showing it focuses nothing (the form is
        /// disabled while WinForms would focus it, and enabled again once the show is over), and a tap
        /// on it or its controls selects none of them.
        /// </summary>
        private static void NoActivate(Form form)
        {
            Unselectable(form);
            form.VisibleChanged += (sender, e) =>
            {
                if (form.Visible && form.Enabled)
                {
                    form.Enabled = false;
                    form.BeginInvoke(new MethodInvoker(() => form.Enabled = true));
                }
            };
        }

        private static void Unselectable(Control control)
        {
            typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { ControlStyles.Selectable, false });
            control.ControlAdded += (sender, e) => Unselectable(e.Control);
            foreach (Control child in control.Controls)
            {
                Unselectable(child);
            }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
