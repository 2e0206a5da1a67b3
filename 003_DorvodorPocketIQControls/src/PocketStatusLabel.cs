/*
 * Draws a single-line label with Text on the left, the optional Status right-aligned, and the gap
 * between them filled with repeats of FillCharacter, like a dotted leader. Each property setter,
 * resize, text change or enabled change calls Invalidate, so OnPaint rebuilds the whole layout
 * each time. Outside design mode, painting goes to an off-screen bitmap that is then copied to the
 * screen.
 */
namespace Dorvodor.PocketIQ.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.CE.Windows.Forms;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

    public class PocketStatusLabel : Control
    {
        private IContainer components;
        private char fillCharacter;
        private string status;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
        }
        public PocketStatusLabel()
        {
            InitializeComponent();
            fillCharacter = '.';
        }

        public char FillCharacter
        {
            get { return fillCharacter; }
            set
            {
                // Invalidate only on a real change, so assigning the same character does not cause
                // a repaint.
                if(fillCharacter != value)
                {
                    fillCharacter = value;
                    Invalidate();
                }
            }
        }

        public string Status
        {
            get { return status; }
            set
            {
                // A null or empty Status reserves no space, so the filled Text spans the full
                // width.
                if (status != value)
                {
                    status = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// OnPaint picks SystemColors.GrayText when disabled, so the colour change needs a repaint.
        /// </summary>
        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var backbuffer = new Bitmap(Width, Height))
            {
                using (var bh = Graphics.FromImage(backbuffer))
                {
                    Graphics g = e.Graphics;
                    
                    // Double-buffer to prevent flickering, though this makes it a little difficult to design!
                    if (this.Site == null || !this.Site.DesignMode)
                    {
                        // In design mode g stays e.Graphics and drawing goes straight to the
                        // screen; the bitmap is then never copied.
                        g = bh;
                    }

                    g.Clear(this.BackColor);

                    var flags = TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
                    Color color = this.Enabled ? this.ForeColor : SystemColors.GrayText;
                    Rectangle r = ClientRectangle;
                    // This leaves a one-pixel margin on every side: a 102-pixel-wide client gives
                    // r.Width 100.
                    r.Inflate(-1, -1);

                    Size ss = Size.Empty;
                    if (!string.IsNullOrEmpty(status))
                    {
                        var statusSize = new Size(r.Width, r.Height);
                        // The measured status width is reserved at the right edge for the
                        // left-hand text and fill.
                        ss = TextRenderer.MeasureText(g, status, this.Font, statusSize, flags);
                        TextRenderer.DrawText(g, status, this.Font, r, color, flags | TextFormatFlags.Right);
                    }

                    // With r.Width 100 and a status 30 wide, Text and fill get 70 pixels.
                    var drawRectWidth = r.Width - ss.Width;
                    var fillRectSize = new Size(drawRectWidth, r.Height);
                    Size mainSize = TextRenderer.MeasureText(g, Text, this.Font, fillRectSize, flags);
                    var fillElementSize = g.MeasureString(fillCharacter.ToString(), Font);
                    // Divide the extra space available by width of each fill element character (fillCharacter)
                    int fillChars = System.Math.Max((int)((drawRectWidth - mainSize.Width) / fillElementSize.Width), 0);
                    
                    // If Text measures 40 and the fill character 5, then (70 - 40) / 5 gives 6
                    // fill characters; Text wider than its area gives 0.
                    var strToFill = Text + new string(fillCharacter, fillChars);
                    TextRenderer.DrawText(g, strToFill, this.Font, new Rectangle(r.X, r.Y, drawRectWidth, r.Height), color, flags);

                    if (this.Site == null || !this.Site.DesignMode)
                    {
                        // Only the clipped region is copied from the bitmap to the screen.
                        e.Graphics.DrawImage(backbuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                    }
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty because OnPaint clears to BackColor itself, so the background is not painted
        /// twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The fill count depends on width, so any size change needs a full repaint.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
