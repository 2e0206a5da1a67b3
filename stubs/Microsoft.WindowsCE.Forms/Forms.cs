// Stand-in for Microsoft.WindowsCE.Forms (Message, InputMode) of the .NET Compact Framework.
using System;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// A window message.
    /// </summary>
    public struct Message
    {
        public IntPtr HWnd { get; set; }
        public int Msg { get; set; }
        public IntPtr WParam { get; set; }
        public IntPtr LParam { get; set; }
        public IntPtr Result { get; set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            Message m = new Message();
            m.HWnd = hWnd;
            m.Msg = msg;
            m.WParam = wparam;
            m.LParam = lparam;
            return m;
        }
    }

    /// <summary>
    /// Text input mode of an edit control.
    /// </summary>
    public enum InputMode
    {
        Default = 0,
        AlphaCurrent = 1,
        AlphaT9 = 2,
        AlphaABC = 3,
        Numeric = 4
    }
}
