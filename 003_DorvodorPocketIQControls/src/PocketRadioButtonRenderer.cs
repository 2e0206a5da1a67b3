/*
 * Draws a radio button and its optional label onto a caller-supplied Graphics, using only static
 * methods and no stored state. DrawRadioButton fits a square glyph area into the given bounds. It
 * then paints either a supplied image or a GDI circle chosen by the RadioButtonState, and finally
 * draws the text to the right of the glyph. CalculateFocusRectangle separately places a rectangle
 * of a given size inside an outer one according to an alignment flag.
 */
using System;
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Renders a radio button.
    /// </summary>
    public sealed class PocketRadioButtonRenderer
    {
        /// <summary>
        /// Height of the glyph in pixels.
        /// </summary>
        public const int GlyphHeight = 16;

        /// <summary>
        /// Width of the glyph in pixels.
        /// </summary>
        public const int GlyphWidth = 16;

        public static void DrawRadioButton(Graphics graphics, Rectangle bounds, string radioButtonText, Font font, TextFormatFlags flags, Image image, bool focused, RadioButtonState state, Color foreColor)
        {
            // The glyph is a square sized by the smaller side of the bounds, so a 200x30 area
            // yields a 30x30 glyph.
            int radioButtonSide = Math.Min(bounds.Height, bounds.Width);
            Size radioButtonSize = new Size(radioButtonSide, radioButtonSide);

            // The square is left-aligned and vertically centered; with bounds 200x40 and a 30
            // side, it sits at Y + 5.
            Rectangle radioButtonBounds = new Rectangle(bounds.X, bounds.Y + (bounds.Height - radioButtonSize.Height) / 2, radioButtonSize.Width, radioButtonSize.Height);

            // image drawing, primarily done for creating a traffic lights affect
            if (image != null)
            {
                // The image is centered vertically within the square but drawn at its own pixel
                // size. Replacing the width and height here makes the text placement below follow
                // the image's right edge instead of the square's. For example, a 16 px image in a
                // 30 px square moves down by 7.
                radioButtonBounds.Y += (radioButtonBounds.Height - image.Height) / 2;
                radioButtonBounds.Width = image.Width;
                radioButtonBounds.Height = image.Height;
                graphics.DrawImage(image, radioButtonBounds, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }
            else  // GDI drawing of the image
            {
                // Without an image, the circle is drawn at the full size of the square.
                DrawRadioButtonGdi(graphics, radioButtonBounds, state);
            }

            //  Draw the text of the radio button.
            if(!string.IsNullOrEmpty(radioButtonText))
            {
                // Text starts 15 px right of the glyph and runs to the right edge of the bounds.
                // With bounds X 0, width 200 and a 30 px glyph, the text spans X 45 to 200, width
                // 155.
                Rectangle textBounds = new Rectangle(radioButtonBounds.Right + 15, bounds.Y, bounds.Right - radioButtonBounds.Right - 15, bounds.Height);

                Color textColor = foreColor;

                // Disabled states override the caller's foreColor, so the label stays gray
                // whatever color was passed.
                if (state == RadioButtonState.CheckedDisabled || state == RadioButtonState.UncheckedDisabled)
                    textColor = SystemColors.GrayText;

                TextRenderer.DrawText(graphics, radioButtonText, font, textBounds, textColor, flags);
            }
        }

        private static void DrawRadioButtonGdi(Graphics graphics, Rectangle bounds, RadioButtonState state)
        {
            // unless we are pressed or disabled
            if (state != (RadioButtonState.CheckedDisabled) &&
                state != (RadioButtonState.CheckedPressed) &&
                state != (RadioButtonState.UncheckedDisabled) &&
                state != (RadioButtonState.UncheckedPressed))

            // for most states we want a white circle
            using (SolidBrush brush = new SolidBrush(Color.White))
            {
                // This white fill belongs to the preceding if, so pressed and disabled states keep
                // whatever background is already painted.
                graphics.FillEllipse(brush, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }

            // we always want a border for all states
            using (Pen pen = new Pen(Color.Black))
            {
                // Subtracting 1 from width and height keeps the outline inside the square's pixel
                // extent.
                graphics.DrawEllipse(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }

            // The inner dot uses the highlight color and is switched to gray for the two disabled
            // states.
            Color color = PocketIq2Style.Highlight;

            // for disabled states fill the rectangle gray
            if (state == RadioButtonState.CheckedDisabled || state == RadioButtonState.UncheckedDisabled)
            {
                color = SystemColors.GrayText;
            }

            // if we have a check state create a filled circle
            if (state == RadioButtonState.CheckedDisabled || state == RadioButtonState.CheckedNormal || state == RadioButtonState.CheckedPressed)
            {
                using (Brush brush = new SolidBrush(color))
                {
                    // Shrinking by 3 on each side turns a 30x30 square into a 24x24 dot offset by
                    // 3, leaving a ring of white or background inside the border.
                    bounds.Inflate(-3, -3);// the circle will be smaller
                    graphics.FillEllipse(brush, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                } 
            }
        }

        private static Rectangle CalculateFocusRectangle(Rectangle outer, Size size, TextFormatFlags flags)
        {
            // Only these exact flag values are matched. A value carrying any extra flag, such as
            // SingleLine, falls to the default case and returns the outer rectangle unchanged.
            switch (flags)
            {
                //top row
                case TextFormatFlags.Left:
                    return new Rectangle(outer.X, outer.Y, size.Width, size.Height);
                case TextFormatFlags.HorizontalCenter:
                    return new Rectangle(outer.X + (outer.Width - size.Width) / 2, outer.Y, size.Width, size.Height);
                case TextFormatFlags.Right:
                    return new Rectangle(outer.Right - size.Width, outer.Y, size.Width, size.Height);

                //middle row
                case TextFormatFlags.VerticalCenter:
                    return new Rectangle(outer.X, outer.Y + (outer.Height - size.Height) / 2, size.Width, size.Height);
                case TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter:
                    // With outer (0,0,100,40) and size 30x10, this returns (35,15,30,10).
                    return new Rectangle(outer.X + (outer.Width - size.Width) / 2, outer.Y + (outer.Height - size.Height) / 2, size.Width, size.Height);
                case TextFormatFlags.Right | TextFormatFlags.VerticalCenter:
                    return new Rectangle(outer.Right - size.Width, outer.Y + (outer.Height - size.Height) / 2, size.Width, size.Height);

                //bottom row
                case TextFormatFlags.Bottom:
                    return new Rectangle(outer.X, outer.Bottom - size.Height, size.Width, size.Height);
                case TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter:
                    return new Rectangle(outer.X + (outer.Width - size.Width) / 2, outer.Bottom - size.Height, size.Width, size.Height);
                case TextFormatFlags.Bottom | TextFormatFlags.Right:
                    return new Rectangle(outer.Right - size.Width, outer.Bottom - size.Height, size.Width, size.Height);
                default:
                    return outer;
            }
        }
    }
}
