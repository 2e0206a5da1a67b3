// Stand-in for the maker's Dorvodor.CE.Windows.Forms owner-draw event arguments (shapes of the WinForms ones, with CE enums).
using System;
using System.Drawing;

namespace Dorvodor.CE.Windows.Forms
{
    public class DrawItemEventArgs : EventArgs
    {
        private readonly Graphics graphics;
        private readonly Font font;
        private readonly Rectangle bounds;
        private readonly int index;
        private readonly DrawItemState state;
        private readonly Color foreColor;
        private readonly Color backColor;

        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, DrawItemState state)
            : this(graphics, font, bounds, index, state, SystemColors.WindowText, SystemColors.Window)
        {
        }

        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, DrawItemState state, Color foreColor, Color backColor)
        {
            this.graphics = graphics;
            this.font = font;
            this.bounds = bounds;
            this.index = index;
            this.state = state;
            this.foreColor = foreColor;
            this.backColor = backColor;
        }

        public Graphics Graphics { get { return this.graphics; } }

        public Font Font { get { return this.font; } }

        public Rectangle Bounds { get { return this.bounds; } }

        public int Index { get { return this.index; } }

        public DrawItemState State { get { return this.state; } }

        /// <summary>Row text colour as given by the owner (callers apply the selection look themselves).</summary>
        public Color ForeColor { get { return this.foreColor; } }

        /// <summary>Row back colour as given by the owner.</summary>
        public Color BackColor { get { return this.backColor; } }

        public void DrawBackground()
        {
            // A selected row is filled with the owner's colour here, unlike WinForms, whose
            // BackColor turns to SystemColors.Highlight when Selected is set.
            this.DrawBackground(this.BackColor);
        }

        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                this.graphics.FillRectangle(brush, this.bounds);
            }
        }

        public void DrawFocusRectangle()
        {
            // Only the Focus bit is tested; WinForms also skips the rectangle when NoFocusRect is
            // set, which this stub ignores.
            if ((this.state & DrawItemState.Focus) != 0)
            {
                System.Windows.Forms.ControlPaint.DrawFocusRectangle(this.graphics, this.bounds, this.ForeColor, this.BackColor);
            }
        }
    }

    public class MeasureItemEventArgs : EventArgs
    {
        private readonly Graphics graphics;
        private readonly int index;

        public MeasureItemEventArgs(Graphics graphics, int index, int itemHeight)
        {
            this.graphics = graphics;
            this.index = index;
            this.ItemHeight = itemHeight;
        }

        public MeasureItemEventArgs(Graphics graphics, int index, int itemHeight, int itemWidth)
            : this(graphics, index, itemHeight)
        {
            this.ItemWidth = itemWidth;
        }

        public Graphics Graphics { get { return this.graphics; } }

        public int Index { get { return this.index; } }

        public int ItemHeight { get; set; }

        public int ItemWidth { get; set; }
    }

    public class DrawButtonEventArgs : EventArgs
    {
        public DrawButtonEventArgs(Graphics graphics, Font font, Rectangle bounds, ButtonState state, Color foreColor, Color backColor)
        {
            this.Graphics = graphics;
            this.Font = font;
            this.Bounds = bounds;
            this.State = state;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        public Graphics Graphics { get; private set; }

        public Font Font { get; private set; }

        public Rectangle Bounds { get; private set; }

        public ButtonState State { get; private set; }

        public Color ForeColor { get; private set; }

        public Color BackColor { get; private set; }
    }

    public delegate void DrawButtonEventHandler(object sender, DrawButtonEventArgs e);

    public class ScrollEventArgs : System.Windows.Forms.ScrollEventArgs
    {
        public ScrollEventArgs(System.Windows.Forms.ScrollEventType type, int oldValue, int newValue)
            : base(type, oldValue, newValue)
        {
        }

        public ScrollEventArgs(System.Windows.Forms.ScrollEventType type, int newValue)
            : base(type, newValue)
        {
        }
    }

    public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
}
