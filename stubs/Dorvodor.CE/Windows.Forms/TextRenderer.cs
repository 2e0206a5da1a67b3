// Stand-in for the maker's Dorvodor.CE.Windows.Forms.TextRenderer: forwards to System.Windows.Forms.TextRenderer.
using System.Drawing;
using WinForms = System.Windows.Forms;

namespace Dorvodor.CE.Windows.Forms
{
    public static class TextRenderer
    {
        public static void DrawText(IDeviceContext dc, string text, Font font, Rectangle bounds, Color foreColor, TextFormatFlags flags)
        {
            WinForms.TextRenderer.DrawText(dc, text, font, bounds, foreColor, (WinForms.TextFormatFlags)flags);
        }

        public static void DrawText(IDeviceContext dc, string text, Font font, Rectangle bounds, Color foreColor, Color backColor, TextFormatFlags flags)
        {
            WinForms.TextRenderer.DrawText(dc, text, font, bounds, foreColor, backColor, (WinForms.TextFormatFlags)flags);
        }

        public static void DrawText(IDeviceContext dc, string text, Font font, Point pt, Color foreColor)
        {
            WinForms.TextRenderer.DrawText(dc, text, font, pt, foreColor);
        }

        public static Size MeasureText(IDeviceContext dc, string text, Font font)
        {
            return WinForms.TextRenderer.MeasureText(dc, text, font);
        }

        public static Size MeasureText(IDeviceContext dc, string text, Font font, Size proposedSize, TextFormatFlags flags)
        {
            return WinForms.TextRenderer.MeasureText(dc, text, font, proposedSize, (WinForms.TextFormatFlags)flags);
        }

        public static Size MeasureText(string text, Font font)
        {
            return WinForms.TextRenderer.MeasureText(text, font);
        }
    }
}
