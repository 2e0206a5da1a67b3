// Stand-in for the maker's Dorvodor.CE.Drawing: ContentAlignmentEx, ColorEx (HSB colours), FillDirection and the DrawGradient extension.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dorvodor.CE.Drawing
{
    /// <summary>Nine-way alignment (same values as System.Drawing.ContentAlignment).</summary>
    public enum ContentAlignmentEx
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024
    }

    public enum FillDirection
    {
        /// <summary>Gradient runs from left to right.</summary>
        Left = 0,
        /// <summary>Gradient runs from top to bottom.</summary>
        Top = 1
    }

    /// <summary>A colour in alpha/hue/saturation/brightness form (hue 0..360, the rest 0..1).</summary>
    public struct ColorEx
    {
        private readonly int alpha;
        private readonly float hue;
        private readonly float saturation;
        private readonly float brightness;

        private ColorEx(int alpha, float hue, float saturation, float brightness)
        {
            this.alpha = alpha;
            this.hue = hue;
            this.saturation = Math.Max(0f, Math.Min(1f, saturation));
            this.brightness = Math.Max(0f, Math.Min(1f, brightness));
        }

        public static ColorEx FromColor(Color color)
        {
            return new ColorEx(color.A, color.GetHue(), color.GetSaturation(), color.GetBrightness());
        }

        public static ColorEx FromAhsb(int alpha, float hue, float saturation, float brightness)
        {
            return new ColorEx(alpha, hue, saturation, brightness);
        }

        public static ColorEx FromAhsb(float hue, float saturation, float brightness)
        {
            return new ColorEx(255, hue, saturation, brightness);
        }

        public float GetHue()
        {
            return this.hue;
        }

        public float GetSaturation()
        {
            return this.saturation;
        }

        public float GetBrightness()
        {
            return this.brightness;
        }

        /// <summary>HSL to RGB, the inverse of Color.GetHue/GetSaturation/GetBrightness.</summary>
        public Color ToColor()
        {
            float l = this.brightness;
            float s = this.saturation;
            if (s == 0f)
            {
                int v = (int)Math.Round(l * 255f);
                return Color.FromArgb(this.alpha, v, v, v);
            }
            // For example hue 0, saturation 1 and brightness 0.5 give q 1 and p 0, so red takes t
            // 1/3 and comes out 255, while green (t 0) and blue (t wrapped to about 2/3) come out
            // 0: pure red.
            float q = l < 0.5f ? l * (1f + s) : l + s - l * s;
            float p = 2f * l - q;
            float h = (this.hue % 360f) / 360f;
            return Color.FromArgb(this.alpha, ToByte(p, q, h + 1f / 3f), ToByte(p, q, h), ToByte(p, q, h - 1f / 3f));
        }

        private static int ToByte(float p, float q, float t)
        {
            if (t < 0f)
            {
                t += 1f;
            }
            if (t > 1f)
            {
                t -= 1f;
            }
            float c;
            if (t < 1f / 6f)
            {
                c = p + (q - p) * 6f * t;
            }
            else if (t < 0.5f)
            {
                c = q;
            }
            else if (t < 2f / 3f)
            {
                c = p + (q - p) * (2f / 3f - t) * 6f;
            }
            else
            {
                c = p;
            }
            return Math.Max(0, Math.Min(255, (int)Math.Round(c * 255f)));
        }
    }

    public static class GraphicsExtensions
    {
        /// <summary>Fills a rectangle with a two-colour linear gradient.</summary>
        public static void DrawGradient(this Graphics graphics, Rectangle rectangle, Color startColor, Color endColor, FillDirection direction)
        {
            // A LinearGradientBrush cannot be built on a rectangle of zero width or height
            // (System.Drawing throws ArgumentException), so empty and negative rectangles are left
            // unpainted.
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
            {
                return;
            }
            LinearGradientMode mode = direction == FillDirection.Left ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, startColor, endColor, mode))
            {
                graphics.FillRectangle(brush, rectangle);
            }
        }
    }
}
