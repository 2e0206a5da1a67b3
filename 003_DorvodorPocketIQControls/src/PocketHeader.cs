/*
 * Paints a one-line title bar: the text is drawn with an end ellipsis, vertically centered, inside
 * a 4-pixel margin on each side, first into an off-screen bitmap and then copied to the screen.
 * The height snaps back to 60 pixels on every resize, and each text change reapplies the heading
 * font and repaints. The back color comes from the shared style when the control is built, and the
 * control stays out of the tab order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketHeader : UserControl
    {

        // Padding values
        private const int TextPadding = 4;

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Inherit;
            Name = "PocketHeader";
            Size = new Size(240, 27);
            ResumeLayout(false);
        }

        public PocketHeader()
        {
            InitializeComponent();

            BackColor = Style.Instance.HeaderBackColor;

            ForeColor = SystemColors.ControlText;
            TabStop = false;
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        // Returns the font that should be used based on the device
        private Font DesiredFont
        {
            get
            {
                return PocketIq2Style.HeadingFont;
            }
        }

        // Returns the desired height of the header based on the device
        private int DesiredHeight
        {
            get
            {
                return 60;
            }
        }

        // Title text bounds
        private Rectangle TitleBounds
        {
            get
            {
                int titleWidth;

                // Padding comes off both sides, so a 720-pixel-wide header gives a title box at x
                // 4 that is 712 pixels wide and as tall as the control.
                titleWidth = ClientRectangle.Width - TextPadding - TextPadding;

                return new Rectangle(TextPadding, ClientRectangle.Y, titleWidth, Height);
            }
        }

        #region Overridden methods

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            Invalidate();
        }

        // Override OnPaint
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap buffer = new Bitmap(Width, Height))
            {
                using (Graphics bufferGraphics = Graphics.FromImage(buffer))
                {
                    Graphics graphics = e.Graphics;

                    // Outside the designer the text goes to the bitmap and only the clip rectangle
                    // is copied out; in design mode it is drawn straight onto the supplied surface
                    // and the bitmap goes unused.
                    if (Site == null || Site.DesignMode == false)
                        graphics = bufferGraphics;

                    // Clear the buffer
                    graphics.Clear(BackColor);

                    Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(
                        graphics,
                        Text,
                        Font,
                        TitleBounds,
                        ForeColor,
                        Dorvodor.CE.Windows.Forms.TextFormatFlags.EndEllipsis
                            | Dorvodor.CE.Windows.Forms.TextFormatFlags.SingleLine
                            | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter
                        );

                    // Draw from the buffer to the screen
                    if (Site == null || Site.DesignMode == false)
                        e.Graphics.DrawImage(buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }

            base.OnPaint(e);
        }


        /// <summary>
        /// Left empty because OnPaint clears the whole area with BackColor itself, so a background
        /// pass would only paint the same pixels twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Don't paint anything
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Any other height from layout or docking is replaced by 60; the resize this raises
            // finds the height already matching, so it does not repeat.
            if (Height != this.DesiredHeight)
            {
                Height = this.DesiredHeight;
            }
        }

        // Override OnTextChanged
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // A Font set from outside lasts only until the next Text assignment, which puts the
            // heading font back.
            Font = DesiredFont;

            Invalidate();
        }

        #endregion Overridden methods
    }
}
