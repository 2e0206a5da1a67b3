// Stand-in for the maker's Dorvodor.CE.Windows.Forms CheckBoxExRenderer and ButtonExRenderer (drawn with GDI+ and TextRenderer).
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;

namespace Dorvodor.CE.Windows.Forms
{
    internal static class RendererHelper
    {
        internal static void FillBackground(Graphics g, Rectangle bounds, Color backColor, Image image, Color transparentColor)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, bounds);
            }
            if (image != null)
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorKey(transparentColor, transparentColor);
                    g.DrawImage(image, bounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }
    }

    public static class CheckBoxExRenderer
    {
        public static void DrawCheckBox(Graphics g, Rectangle bounds, Color backColor, Color foreColor, string text, Font font, TextFormatFlags flags, Image backgroundImage, Color transparentColor, bool focused, CheckBoxState state)
        {
            RendererHelper.FillBackground(g, bounds, backColor, backgroundImage, transparentColor);
            int size = 13;
            Rectangle box = new Rectangle(bounds.X + 1, bounds.Y + (bounds.Height - size) / 2, size, size);
            ButtonState buttonState = ButtonState.Normal;
            if (state >= CheckBoxState.CheckedNormal)
            {
                buttonState |= ButtonState.Checked;
            }
            if ((int)state % 4 == 0)
            {
                buttonState |= ButtonState.Inactive;
            }
            else if ((int)state % 4 == 3)
            {
                buttonState |= ButtonState.Pushed;
            }
            ControlPaint.DrawCheckBox(g, box, (System.Windows.Forms.ButtonState)buttonState);
            Rectangle textBounds = Rectangle.FromLTRB(box.Right + 4, bounds.Top, bounds.Right, bounds.Bottom);
            bool disabled = (int)state % 4 == 0;
            TextRenderer.DrawText(g, text, font, textBounds, disabled ? SystemColors.GrayText : foreColor, flags);
            if (focused)
            {
                ControlPaint.DrawFocusRectangle(g, textBounds);
            }
        }
    }

    public static class ButtonExRenderer
    {
        public static void DrawFlat(Graphics g, Rectangle bounds, Color backColor, Color foreColor, string text, Font font, TextFormatFlags flags, Image backgroundImage, ImageLayout layout, FlatButtonAppearanceEx flatAppearance, bool focused, ButtonState state)
        {
            Color back = backColor;
            if ((state & ButtonState.Pushed) != 0)
            {
                back = flatAppearance.MouseDownBackColor;
            }
            else if ((state & ButtonState.Checked) != 0)
            {
                back = flatAppearance.CheckedBackColor;
            }
            RendererHelper.FillBackground(g, bounds, back, backgroundImage, flatAppearance.TransparentColor);
            if (flatAppearance.BorderSize > 0)
            {
                using (Pen pen = new Pen(flatAppearance.BorderColor, flatAppearance.BorderSize))
                {
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
            }
            bool disabled = (state & ButtonState.Inactive) != 0;
            TextRenderer.DrawText(g, text, font, bounds, disabled ? SystemColors.GrayText : foreColor, flags);
            if (focused)
            {
                Rectangle focus = bounds;
                focus.Inflate(-3, -3);
                ControlPaint.DrawFocusRectangle(g, focus);
            }
        }
    }
}
