using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Provides methods necessary to paint PocketButtons.
    /// </summary>
    public sealed class PocketButtonRenderer
    {
        /// <summary>
        /// Gets or sets the focus color around a focused PocketButton.
        /// </summary>
        public static Color FocusColor = Color.FromArgb(60, 252, 250);

        #region Public Methods
        /// <summary>
        /// Draws a PocketButton.
        /// </summary>
        /// <param name="graphics">The <see cref="Graphics"/> object used to paint the button.</param>
        /// <param name="bounds">The <see cref="Rectangle"/> that represents the bounds of the button.</param>
        /// <param name="buttonText">The text that appears on the button.</param>
        /// <param name="font">The <see cref="Font"/> used to render the button text.</param>
        /// <param name="flags">The <see cref="TextFormatFlags"/> used when rendering the button text.</param>
        /// <param name="focused">True to show the button in a focused state.</param>
        /// <param name="state">The <see cref="ButtonState"/> of the button.</param>
        /// <param name="backColor">The <see cref="Color"/> of the button's background.</param>
        /// <param name="foreColor">The <see cref="Color"/> of the button's text.</param>
        public static void DrawButton(Graphics graphics, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, bool focused, ButtonState state, Color backColor, Color foreColor)
        {
            // The alignment and relation passed here have no effect, because no image is drawn.
            DrawButton(graphics, bounds, buttonText, font, flags, null, ContentAlignmentEx.MiddleLeft, TextImageRelation.Overlay, focused, state, backColor, foreColor);
        }

        /// <summary>
        /// Draws a PocketButton.
        /// </summary>
        /// <param name="graphics">The <see cref="Graphics"/> object used to paint the button.</param>
        /// <param name="bounds">The <see cref="Rectangle"/> that represents the bounds of the button.</param>
        /// <param name="buttonText">The text that appears on the button.</param>
        /// <param name="font">The <see cref="Font"/> used to render the button text.</param>
        /// <param name="flags">The <see cref="TextFormatFlags"/> used when rendering the button text.</param>
        /// <param name="image">The <see cref="Image"/> that appears on the button.</param>
        /// <param name="imageAlign">The <see cref="ContentAlignmentEx"/> of the image relative to the button bounds.</param>
        /// <param name="textImageRelation">The <see cref="TextImageRelation"/> relative to the text and image.</param>
        /// <param name="focused">True to show the button in a focused state.</param>
        /// <param name="state">The <see cref="ButtonState"/> of the button.</param>
        /// <param name="backColor">The <see cref="Color"/> of the button's background.</param>
        /// <param name="foreColor">The <see cref="Color"/> of the button's text.</param>
        public static void DrawButton(Graphics graphics, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, Bitmap image, ContentAlignmentEx imageAlign, TextImageRelation textImageRelation, bool focused, ButtonState state, Color backColor, Color foreColor)
        {
            var disabled = (state & ButtonState.Disabled) == ButtonState.Disabled;
            // Checked draws the same as Pressed. When pressed, the two gradient colors swap, so
            // the lighter half moves to the bottom.
            var pressed = (state & ButtonState.Checked) == ButtonState.Checked || (state & ButtonState.Pressed) == ButtonState.Pressed;

            // Determine colors for the gradient
            var color1 = GetLighterColor(backColor);
            if (disabled)
            {
                color1 = Color.White;
                backColor = Color.Gainsboro;
            }
            else if (pressed)
            {
                var c = backColor;
                backColor = color1;
                color1 = c;
            }

            // Draw the main body
            using (Brush brush = new SolidBrush(color1)) graphics.FillRectangle(brush, bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - bounds.Height / 2);
            // The top half starts below the top border and the bottom half stops above the bottom
            // border. For a height of 24, the top covers Y+1..Y+12 and the bottom covers
            // Y+12..Y+22, which leaves row Y+23 for the border.
            using (Brush brush = new SolidBrush(backColor)) graphics.FillRectangle(brush, bounds.X + 1, bounds.Y + bounds.Height / 2, bounds.Width - 2, bounds.Height - bounds.Height / 2 - 1);

            // Determine the color of the border
            var borderColor = Color.Empty;
            if (disabled) borderColor = Color.Gray;
            else if (pressed) borderColor = color1;
            else borderColor = GetDarkerColor(backColor);

            // Each border line stops one pixel short of the corners. This leaves the four corner
            // pixels unpainted, matching the region cut by ApplyButtonRegion.
            using (var borderPen = new Pen(borderColor))
            {
                // Draw the border
                graphics.DrawLine(borderPen, bounds.X + 1, bounds.Y, bounds.Right - 2, bounds.Y);
                graphics.DrawLine(borderPen, bounds.Right - 1, bounds.Y + 1, bounds.Right - 1, bounds.Bottom - 2);
                graphics.DrawLine(borderPen, bounds.X, bounds.Y + 1, bounds.X, bounds.Bottom - 2);
                graphics.DrawLine(borderPen, bounds.X + 1, bounds.Bottom - 1, bounds.Right - 2, bounds.Bottom - 1);

                if (focused)
                {
                    using (var focusPen = new Pen(FocusColor))
                    {
                        // A one-pixel pen covers width+1 pixels. So Width-3 gives a ring from X+1
                        // to Right-2, just inside the border.
                        graphics.DrawRectangle(focusPen, bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
                    }
                }
            }

            // Draw the text
            bounds.Inflate(-3, -3);
            // The content sits 3 pixels inside the edge. Pressing shifts it one pixel right and
            // down to suggest depth.
            if (pressed)
            {
                bounds.X += 1;
                bounds.Y += 1;
            }

            var textBounds = bounds;
            var imageBounds = bounds;

            // The area is split only when there is both text and an image. Otherwise both keep the
            // full inset area.
            if (!string.IsNullOrEmpty(buttonText) && image != null) GetTextImageBounds(graphics, bounds, buttonText, font, image, textImageRelation, out textBounds, out imageBounds);
            if (image != null)
            {
                imageBounds = GetImageBounds(image, imageBounds, imageAlign);
                var attributes = new System.Drawing.Imaging.ImageAttributes();
                // The top-left pixel is the transparent color key. Every pixel of exactly that
                // color is skipped wherever it appears.
                var colorKey = image.GetPixel(0, 0);
                attributes.SetColorKey(colorKey, colorKey);
                // imageBounds already has the image's own size, so the image is drawn unscaled.
                graphics.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }            

            var textColor = foreColor;
            // A disabled button always uses the system gray text color, whatever foreColor is.
            if (disabled) textColor = SystemColors.GrayText;

            TextRenderer.DrawText(graphics, buttonText, font, textBounds, textColor, flags);
        }

        /// <summary>
        /// Applies a window region with clipped corners to a PocketButton.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> that is affected.</param>
        public static void ApplyButtonRegion(Control control)
        {
            IntPtr rgn, regionPart;
            var clientRectangle = control.ClientRectangle;

            // This starts from an empty, zero-height region and ORs in three bands. The top and
            // bottom rows lose one pixel at each end. For 80 by 24, row 0 spans x 1..78, rows
            // 1..22 span 0..79, and row 23 spans 1..78.
            rgn = NativeMethods.CreateRectRgn(0, 0, control.Width, 0);
            regionPart = NativeMethods.CreateRectRgn(clientRectangle.X + 1, clientRectangle.Y, clientRectangle.Right - 1, clientRectangle.Y + 1);
            NativeMethods.CombineRgn(rgn, rgn, regionPart, NativeMethods.RGN.OR);
            // CombineRgn copies into rgn, so each part is deleted as soon as it is merged.
            NativeMethods.DeleteObject(regionPart);

            regionPart = NativeMethods.CreateRectRgn(clientRectangle.X, clientRectangle.Y + 1, clientRectangle.Right, clientRectangle.Bottom - 1);
            NativeMethods.CombineRgn(rgn, rgn, regionPart, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(regionPart);

            regionPart = NativeMethods.CreateRectRgn(clientRectangle.X + 1, clientRectangle.Bottom - 1, clientRectangle.Right - 1, clientRectangle.Bottom);
            NativeMethods.CombineRgn(rgn, rgn, regionPart, NativeMethods.RGN.OR);
            NativeMethods.DeleteObject(regionPart);

            // After a successful SetWindowRgn the system owns rgn, so it is not deleted here.
            NativeMethods.SetWindowRgn(control.Handle, rgn, true);
        }

        /// <summary>
        /// Applies a normal, rectangular window region.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> that is affected.</param>
        public static void ApplyDefaultRegion(Control control)
        {
            var clientRectangle = control.ClientRectangle;
            var rgn = NativeMethods.CreateRectRgn(clientRectangle.X, clientRectangle.Y, clientRectangle.Right, clientRectangle.Bottom);

            NativeMethods.SetWindowRgn(control.Handle, rgn, true);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Gets a darker color for a specific color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> to darken.</param>
        /// <returns>The specified <see cref="Color"/> except with a darker component.</returns>
        private static Color GetDarkerColor(Color color)
        {
            var colorEx = ColorEx.FromColor(color);
            var brightness = colorEx.GetBrightness();
            var hue = colorEx.GetHue();
            var saturation = colorEx.GetSaturation();

            // Brightness drops by 0.06, floored at 0. Hue moves up 5, capped at 360. Saturation
            // falls to a fifth, so 0.5 brightness and 0.5 saturation become 0.44 and 0.1.
            brightness = (float)Math.Max(0, brightness - .06);
            hue = Math.Min(360, hue + 5);
            saturation *= .2f;

            return ColorEx.FromAhsb(color.A, hue, saturation, brightness).ToColor();
        }

        /// <summary>
        /// Gets a lighter color for a specific color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> to lighten.</param>
        /// <returns>The specified <see cref="Color"/> except with a lighter component.</returns>
        private static Color GetLighterColor(Color color)
        {
            var colorEx = ColorEx.FromColor(color);
            var brightness = colorEx.GetBrightness();
            var hue = colorEx.GetHue();
            var saturation = colorEx.GetSaturation();

            brightness = (float)Math.Min(1, brightness + .06);
            // Hue turns back by 2 and wraps below zero, so 1 becomes 359. Brightness rises by 0.06
            // up to 1, and saturation rises by 20% up to 1.
            hue = hue >= 2 ? hue - 2 : 360 - (2 - hue);
            saturation = Math.Min(1f, saturation * 1.2f);

            return ColorEx.FromAhsb(color.A, hue, saturation, brightness).ToColor();
        }

        /// <summary>
        /// Gets the <see cref="Rectangle"/> bounds of an image inside another <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="image">The <see cref="Image"/> whose bounds to compute.</param>
        /// <param name="bounds">The other <see cref="Rectangle"/> to compute the bounds relative to.</param>
        /// <param name="imageAlign">The <see cref="ContentAlignmentEx"/> for the image.</param>
        /// <returns>The <see cref="Rectangle"/> that represents the bounds of the image.</returns>
        private static Rectangle GetImageBounds(Bitmap image, Rectangle bounds, ContentAlignmentEx imageAlign)
        {
            if (image == null)
            {
                return Rectangle.Empty;
            }

            var imageWidth = image.Width;
            var imageHeight = image.Height;

            var rectangle = bounds;
            // The image gets 2 more pixels of margin. Centering uses integer division, so an area
            // 50 wide with a 20-wide image places it at X+15. A larger image gets a negative
            // offset and overflows.
            rectangle.Inflate(-2, -2);

            switch (imageAlign)
            {
                case ContentAlignmentEx.BottomCenter: return new Rectangle(rectangle.X + (rectangle.Width - imageWidth) / 2, rectangle.Bottom - imageHeight, imageWidth, imageHeight);
                case ContentAlignmentEx.BottomLeft: return new Rectangle(rectangle.X, rectangle.Bottom - imageHeight, imageWidth, imageHeight);
                case ContentAlignmentEx.BottomRight: return new Rectangle(rectangle.Right - imageWidth, rectangle.Bottom - imageHeight, imageWidth, imageHeight);
                case ContentAlignmentEx.MiddleCenter: return new Rectangle(rectangle.X + (rectangle.Width - imageWidth) / 2, rectangle.Y + (rectangle.Height - imageHeight) / 2, imageWidth, imageHeight);
                case ContentAlignmentEx.MiddleLeft: return new Rectangle(rectangle.X, rectangle.Y + (rectangle.Height - imageHeight) / 2, imageWidth, imageHeight);
                case ContentAlignmentEx.MiddleRight: return new Rectangle(rectangle.Right - imageWidth, rectangle.Y + (rectangle.Height - imageHeight) / 2, imageWidth, imageHeight);
                case ContentAlignmentEx.TopCenter: return new Rectangle(rectangle.X + (rectangle.Width - imageWidth) / 2, rectangle.Y, imageWidth, imageHeight);
                case ContentAlignmentEx.TopLeft: return new Rectangle(rectangle.X, rectangle.Y, imageWidth, imageHeight);
                case ContentAlignmentEx.TopRight: return new Rectangle(rectangle.Right - imageWidth, rectangle.Y, imageWidth, imageHeight);
            }

            // An unlisted alignment gives an empty rectangle.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the <see cref="Rectangle"/> bounds for both the text and image.
        /// </summary>
        /// <param name="graphics">The <see cref="Graphics"/> object used to paint the eventual text and image.</param>
        /// <param name="bounds">The total <see cref="Rectangle"/> bounds to compute the bounds against.</param>
        /// <param name="text">The text that will appear inside the control's bounds.</param>
        /// <param name="font">The <see cref="Font"/> of the text.</param>
        /// <param name="image">The <see cref="Image"/> that appears inside the control's bounds.</param>
        /// <param name="textImageRelation">The <see cref="TextImageRelation"/> relative to the text and image.</param> 
        /// <param name="textBounds">When this method returns, the <see cref="Rectangle"/> that contains the text.</param>
        /// <param name="imageBounds">When this method returns, the <see cref="Rectangle"/> that contains the image.</param>
        private static void GetTextImageBounds(Graphics graphics, Rectangle bounds, string text, Font font, Bitmap image, TextImageRelation textImageRelation, out Rectangle textBounds, out Rectangle imageBounds)
        {
            var textSize = TextRenderer.MeasureText(graphics, text, font);

            // The 4 pixels here add to the 3 from DrawButton. The image then loses 2 more inside
            // GetImageBounds.
            bounds.Inflate(-4, -4);
            var halfWidth = bounds.Width / 2;

            switch (textImageRelation)
            {
                case TextImageRelation.Overlay:
                    textBounds = bounds;
                    imageBounds = bounds;
                    break;

                case TextImageRelation.ImageAboveText:
                    textBounds = new Rectangle(bounds.X, bounds.Y + bounds.Height / 2, bounds.Width, bounds.Height / 2);
                    imageBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height / 2);
                    break;

                case TextImageRelation.TextAboveImage:
                    textBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height / 2);
                    imageBounds = new Rectangle(bounds.X, bounds.Y + bounds.Height / 2, bounds.Width, bounds.Height / 2);
                    break;

                case TextImageRelation.ImageBeforeText:
                    // Wide text gets its measured width, but at least the image's width stays for
                    // the image. With width 100, text 70 and image 16, the text gets 70 and the
                    // image 30.
                    if (textSize.Width > halfWidth)
                    {
                        var textWidth = Math.Min(bounds.Width - image.Width, textSize.Width);
                        imageBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width - textWidth, bounds.Height);
                        textBounds = new Rectangle(bounds.Right - textWidth, bounds.Y, textWidth, bounds.Height);
                    }
                    else if (image.Width > halfWidth)
                    {
                        imageBounds = new Rectangle(bounds.X, bounds.Y, image.Width, bounds.Height);
                        textBounds = new Rectangle(imageBounds.Right, bounds.Y, bounds.Width - imageBounds.Width, bounds.Height);
                    }
                    else
                    {
                        // Both fit in half, so the area splits evenly. With an odd width, the last
                        // column stays unused.
                        textBounds = new Rectangle(bounds.X + bounds.Width / 2, bounds.Y, bounds.Width / 2, bounds.Height);
                        imageBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width / 2, bounds.Height);
                    }

                    break;

                case TextImageRelation.TextBeforeImage:
                    // This is the same rule as ImageBeforeText, with the text on the left and the
                    // image on the right.
                    if (textSize.Width > halfWidth)
                    {
                        var textWidth = Math.Min(bounds.Width - image.Width, textSize.Width);
                        textBounds = new Rectangle(bounds.X, bounds.Y, textWidth, bounds.Height);
                        imageBounds = new Rectangle(textBounds.Right, bounds.Y, bounds.Width - textWidth, bounds.Height);
                    }
                    else if (image.Width > halfWidth)
                    {
                        imageBounds = new Rectangle(bounds.Right - image.Width, bounds.Y, image.Width, bounds.Height);
                        textBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width - imageBounds.Width, bounds.Height);
                    }
                    else
                    {
                        textBounds = new Rectangle(bounds.X, bounds.Y, halfWidth, bounds.Height);
                        imageBounds = new Rectangle(bounds.X + halfWidth, bounds.Y, halfWidth, bounds.Height);
                    }

                    break;

                default:
                    textBounds = bounds;
                    imageBounds = bounds;
                    break;
            }
        }
        #endregion
    }
}
