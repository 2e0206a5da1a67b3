// Stand-in for the maker's Dorvodor.IQ.TouchControls.TouchVScrollBar: a painted (windowless)
// vertical scroll bar; its owner places it (Bounds), feeds it (Value/Maximum/LargeChange) and
// draws it into its own paint.
using System;
using System.Drawing;

namespace Dorvodor.IQ.TouchControls
{
    public class TouchVScrollBar
    {
        private const int MinimumThumbHeight = 20;

        private int value;
        private int width = 12;

        public TouchVScrollBar()
        {
            this.Maximum = 100;
            this.LargeChange = 10;
            this.SmallChange = 1;
            this.BackColor = Color.Gainsboro;
            this.ThumbColor = Color.Gray;
        }

        public event EventHandler ValueChanged;

        public int Minimum { get; set; }

        /// <summary>
        /// Content size (for a list: the total row height).
        /// </summary>
        public int Maximum { get; set; }

        /// <summary>
        /// Visible part of the content (the viewport height).
        /// </summary>
        public int LargeChange { get; set; }

        public int SmallChange { get; set; }

        public bool Visible { get; set; }

        public Rectangle Bounds { get; set; }

        public Color BackColor { get; set; }

        public Color ThumbColor { get; set; }

        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public Size Size
        {
            get { return new Size(this.width, this.Bounds.Height); }
        }

        /// <summary>
        /// Scroll offset, kept between Minimum and Maximum; ValueChanged is raised on a change.
        /// </summary>
        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                int newValue = Math.Max(this.Minimum, Math.Min(value, Math.Max(this.Minimum, this.Maximum)));
                if (newValue != this.value)
                {
                    this.value = newValue;
                    if (this.ValueChanged != null)
                    {
                        this.ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The thumb rectangle inside Bounds for the current Value.
        /// </summary>
        public Rectangle ThumbBounds
        {
            get
            {
                Rectangle b = this.Bounds;
                int range = Math.Max(1, this.Maximum - this.Minimum);
                int thumb = Math.Max(MinimumThumbHeight, (int)((long)b.Height * Math.Min(this.LargeChange, range) / range));
                thumb = Math.Min(thumb, b.Height);
                int track = Math.Max(1, range - this.LargeChange);
                int pos = (int)((long)(b.Height - thumb) * Math.Max(0, Math.Min(this.value - this.Minimum, track)) / track);
                return new Rectangle(b.X, b.Y + pos, b.Width, thumb);
            }
        }

        public void Draw(Graphics g)
        {
            if (!this.Visible || this.Bounds.Width <= 0 || this.Bounds.Height <= 0)
            {
                return;
            }

            using (SolidBrush back = new SolidBrush(this.BackColor))
            using (SolidBrush thumb = new SolidBrush(this.ThumbColor))
            {
                g.FillRectangle(back, this.Bounds);
                Rectangle t = this.ThumbBounds;
                t.Inflate(-2, 0);
                g.FillRectangle(thumb, t);
            }
        }
    }
}
