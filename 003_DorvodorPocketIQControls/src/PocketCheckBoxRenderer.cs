/*
 * Paints a check box into a rectangle. DrawCheckBox fills the background, lays out a square glyph
 * area on the left, and then either draws the supplied image or falls back to DrawCheckBoxGdi,
 * which draws a border and a V-shaped tick. It then draws the text, if there is any, to the right
 * of the glyph. The CheckBoxState value selects the background fill, the tick colour and the text
 * colour. CalculateFocusRectangle is not called from the drawing path.
 */
using System;
using Dorvodor.IQ.Common;
using Dorvodor.CE.Windows.Forms;
using System.Drawing;
using Dorvodor.CE.Windows.Forms.VisualStyles;


namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Renderer for check boxes.
    /// </summary>
    public sealed class PocketCheckBoxRenderer
    {
        /// <summary>
        /// Border pen width in pixels. DrawCheckBoxGdi insets the border by one pixel, half this
        /// value, so the border stays inside the glyph rectangle.
        /// </summary>
        private const int BorderThickness = 2;

        /// <summary>
        /// Draw check box button with specified check state, back color, foreground color, text
        /// and font using specified graphics object.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="bounds">Bounds of the check box button.</param>
        /// <param name="backColor">Back color.</param>
        /// <param name="foreColor">Text fore color.</param>
        /// <param name="checkBoxText">Button text.</param>
        /// <param name="font">Text font.</param>
        /// <param name="flags">Text format flags.</param>
        /// <param name="image">Image.</param>
        /// <param name="focused">Specifies if the button has focus.</param>
        /// <param name="state">State of the button.</param>
        public static void DrawCheckBox(
            Graphics g,
            Rectangle bounds,
            Color backColor,
            Color foreColor,
            string checkBoxText,
            Font font,
            TextFormatFlags flags,
            Image image,
            bool focused,
            CheckBoxState state)
        {
            // The whole bounds are cleared first, so the glyph and the text are painted over a
            // uniform background.
            using (Brush backColorBrush = new SolidBrush(backColor))
            {
                g.FillRectangle(backColorBrush, bounds);
            }

            // The glyph is a square whose side is the smaller dimension of bounds. It is
            // left-aligned and centred vertically. For bounds (0,0,20,40) the side is 20 and Y is
            // (40-20)/2 = 10, giving (0,10,20,20).
            int checkBoxDimension = Math.Min(bounds.Height, bounds.Width);

            Rectangle checkBoxButtonRect = new Rectangle(
                bounds.X, bounds.Y + ((bounds.Height - checkBoxDimension) / 2), checkBoxDimension, checkBoxDimension);

            // An image replaces the GDI glyph and is drawn at its native pixel size. Its top is
            // centred within the square, but its left edge stays at bounds.X, so it is not centred
            // horizontally. For a 24px square and a 16x16 image, Y moves down by 4.
            if (image != null)
            {
                checkBoxButtonRect.Y += (checkBoxButtonRect.Height - image.Height) / 2;
                checkBoxButtonRect.Width = image.Width;
                checkBoxButtonRect.Height = image.Height;

                g.DrawImage(image,
                    checkBoxButtonRect,
                    new Rectangle(0, 0, image.Width, image.Height),
                    GraphicsUnit.Pixel);
            }
            else
            {
                DrawCheckBoxGdi(g, checkBoxButtonRect, state);
            }

            // Null or empty text skips text drawing entirely.
            if (!string.IsNullOrEmpty(checkBoxText))
            {
                // The text starts 15px to the right of the glyph's absolute Right edge, and its
                // width is bounds.Width minus that edge. For bounds (0,0,200,24) with a 24px
                // glyph, this gives (39,0,161,24).
                Rectangle textBounds = new Rectangle(checkBoxButtonRect.Right + 15, bounds.Y, bounds.Width - checkBoxButtonRect.Right - 15, bounds.Height);
                Color textForeColor = foreColor;
                // Only the two disabled states grey the text. Pressed and other states keep
                // foreColor.
                if (state == CheckBoxState.CheckedDisabled || state == CheckBoxState.UncheckedDisabled)
                {
                    textForeColor = SystemColors.GrayText;
                }
                TextRenderer.DrawText(g, checkBoxText, font, textBounds, textForeColor, flags);
            }
        }

        private static Rectangle CalculateFocusRectangle(Rectangle outer,
                                                         Size size,
                                                         TextFormatFlags flags)
        {
            bool top = (flags & TextFormatFlags.Bottom) == TextFormatFlags.Bottom;
            bool left = (flags & 0) == TextFormatFlags.Left;
            bool right = (flags & TextFormatFlags.Right) == TextFormatFlags.Right;
            bool bottom = (flags & 0) == TextFormatFlags.Top;
            bool horCenter = (flags & TextFormatFlags.HorizontalCenter) == TextFormatFlags.HorizontalCenter;
            bool verCenter = (flags & TextFormatFlags.VerticalCenter) == TextFormatFlags.VerticalCenter;

            if (top) //Bottom
            {
                if (right) //Right
                {
                    return new Rectangle(outer.Right - size.Width,
                                         outer.Bottom - size.Height,
                                         size.Width,
                                         size.Height);
                }
            }

            if (top) //Bottom
            {
                if (horCenter) //Center
                {
                    return new Rectangle(outer.X + ((outer.Width - size.Width) / 2),
                                         outer.Bottom - size.Height,
                                         size.Width,
                                         size.Height);
                }
            }

            if (top) //Bottom
            {
                if (left) //Left
                {
                    return new Rectangle(outer.X,
                                         outer.Bottom - size.Height,
                                         size.Width,
                                         size.Height);
                }
            }

            if (verCenter) //Center
            {
                if (right) //Right
                {
                    return new Rectangle(outer.Right - size.Width,
                                         outer.Y + ((outer.Height - size.Height) / 2),
                                         size.Width,
                                         size.Height);
                }
            }

            if (verCenter) //Center
            {
                if (horCenter) //Center 
                {
                    return new Rectangle(outer.X + ((outer.Width - size.Width) / 2),
                                         outer.Y + ((outer.Height - size.Height) / 2),
                                         size.Width,
                                         size.Height);
                }
            }

            if (verCenter) //Center
            {
                if (left) //Left
                {
                    return new Rectangle(outer.X,
                                         outer.Y + ((outer.Height - size.Height) / 2),
                                         size.Width,
                                         size.Height);
                }
            }

            if (bottom) //Top
            {
                if (right) //Right
                {
                    return new Rectangle(outer.Right - size.Width,
                                         outer.Y,
                                         size.Width,
                                         size.Height);
                }
            }

            if (bottom) //Top
            {
                if (horCenter) //Center 
                {
                    return new Rectangle(outer.X + ((outer.Width - size.Width) / 2),
                                         outer.Y,
                                         size.Width,
                                         size.Height);
                }
            }

            if (bottom) //Top
            {
                if (left) //Left
                {
                    return new Rectangle(outer.X,
                                         outer.Y,
                                         size.Width,
                                         size.Height);
                }
            }

            return outer;
        }

        /// <summary>
        /// Draws the default glyph: a background fill, a black border and, for checked or mixed
        /// states, a tick built as a pixel region.
        /// </summary>
        private static void DrawCheckBoxGdi(Graphics g, Rectangle bounds, CheckBoxState state)
        {
            int x = bounds.X;
            int y = bounds.Y;
            // Only states outside the pressed and disabled ones listed here get a white fill.
            // Pressed and disabled glyphs keep the background painted by DrawCheckBox.
            if (state != CheckBoxState.CheckedDisabled &&
                state != CheckBoxState.CheckedPressed &&
                state != CheckBoxState.UncheckedDisabled &&
                state != CheckBoxState.UncheckedPressed &&
                state != CheckBoxState.MixedDisabled &&
                state != CheckBoxState.MixedPressed)
            {
                using (Brush b = new SolidBrush(Color.White))
                {
                    g.FillRectangle(b, bounds);
                }
            }

            using (Pen p = new Pen(Color.Black, BorderThickness))
            {
                g.DrawRectangle(p, x + 1, y + 1, bounds.Width - 2, bounds.Height - 2);
            }
            // Checked and mixed states both draw the tick. Unchecked states stop after the border.
            if (state == CheckBoxState.CheckedDisabled ||
                state == CheckBoxState.CheckedNormal ||
                state == CheckBoxState.CheckedPressed ||
                state == CheckBoxState.MixedDisabled ||
                state == CheckBoxState.MixedNormal ||
                state == CheckBoxState.MixedPressed)
            {
                // The two Inflate calls shrink the rectangle by 4px on every side, which keeps the
                // tick clear of the 2px border.
                Rectangle rectangle = bounds;
                rectangle.Inflate(-2, -2);
                rectangle.Inflate(-2, -2);

                // The tick is a union of 1x3 column rectangles. It starts at the horizontal
                // middle, 2px above the inner bottom, and each column further out rises by one
                // pixel, forming a V. For 16x16 bounds the inner rectangle is (4,4,8,8): the
                // centre column sits at x=8, y=10, the left arm runs x=7..4 rising to y=6, and the
                // right arm runs x=9..13 rising to y=5.
                int i = rectangle.Left + (rectangle.Width / 2);
                int h = rectangle.Bottom - 2;
                Region region = new Region(new Rectangle(i, h, 1, 3));

                int h2 = h - 1;
                for (int i2 = i - 1; i2 >= rectangle.X; i2--)
                {
                    region.Union(new Rectangle(i2, h2, 1, 3));
                    h2 -= 1;
                }
                h2 = h - 1;
                // The right arm runs through Right+1, one column past the inner rectangle, so it
                // is longer than the left arm.
                for (int i3 = i + 1; i3 <= (rectangle.Right + 1); i3++)
                {
                    region.Union(new Rectangle(i3, h2, 1, 3));
                    h2 -= 1;
                }

                Color color = Color.Black;
                // Checked disabled and all mixed states draw the tick in GrayText. Checked normal
                // and checked pressed draw it in black.
                if (state == CheckBoxState.CheckedDisabled ||
                    state == CheckBoxState.MixedDisabled ||
                    state == CheckBoxState.MixedNormal ||
                    state == CheckBoxState.MixedPressed)
                {
                    color = SystemColors.GrayText;
                }

                using (Brush b = new SolidBrush(color))
                {
                    g.FillRegion(b, region);
                }

                // Mixed states also draw two white lines over the grey tick. The line offsets are
                // fixed in pixels from the glyph's top-left corner, so they do not scale with the
                // glyph size.
                if (state == CheckBoxState.MixedDisabled ||
                    state == CheckBoxState.MixedNormal ||
                    state == CheckBoxState.MixedPressed)
                {
                    using (Pen pencil = new Pen(Color.White))
                    {
                        g.DrawLine(pencil, x + 5, y + 8, x + 7, y + 10);
                        g.DrawLine(pencil, x + 8, y + 9, x + 11, y + 6);
                    }
                }
            }
        }
    }
}
