// Stand-in for the maker's Dorvodor.IQ.TouchControls.TouchImageViewer: shows an image at a zoom
// factor and pans it by dragging.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dorvodor.IQ.TouchControls
{
    public class TouchImageViewer : Control
    {
        private Image image;
        private double zoomFactor = 1.0;
        private PointF offset;
        private Point lastMouse;
        private bool dragging;

        public TouchImageViewer()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.RestrictedScroll = true;
        }

        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.offset = PointF.Empty;
                this.ClampOffset();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Scale of the image (1.0 = native size). Changing it keeps the centre of the view.
        /// </summary>
        public double ZoomFactor
        {
            get
            {
                return this.zoomFactor;
            }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                float cx = this.ClientSize.Width / 2f;
                float cy = this.ClientSize.Height / 2f;
                double ratio = value / this.zoomFactor;
                this.offset = new PointF((float)(cx - ((cx - this.offset.X) * ratio)), (float)(cy - ((cy - this.offset.Y) * ratio)));
                this.zoomFactor = value;
                this.ClampOffset();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Keeps the image inside the view while panning.
        /// </summary>
        public bool RestrictedScroll { get; set; }

        /// <summary>
        /// Zooms so the image fills the width and shows its top.
        /// </summary>
        public void FitWidth()
        {
            if (this.image == null || this.image.Width == 0)
            {
                return;
            }

            this.zoomFactor = (double)this.ClientSize.Width / this.image.Width;
            this.offset = PointF.Empty;
            this.ClampOffset();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            if (this.image != null)
            {
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                e.Graphics.DrawImage(this.image, new RectangleF(this.offset.X, this.offset.Y, (float)(this.image.Width * this.zoomFactor), (float)(this.image.Height * this.zoomFactor)));
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.dragging = true;
                this.lastMouse = e.Location;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.dragging)
            {
                this.offset = new PointF(this.offset.X + e.X - this.lastMouse.X, this.offset.Y + e.Y - this.lastMouse.Y);
                this.lastMouse = e.Location;
                this.ClampOffset();
                this.Invalidate();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.ClampOffset();
        }

        private void ClampOffset()
        {
            if (!this.RestrictedScroll || this.image == null)
            {
                return;
            }

            // An image smaller than the view is centred; a larger one cannot leave a gap.
            this.offset = new PointF(Clamp(this.offset.X, this.image.Width * this.zoomFactor, this.ClientSize.Width), Clamp(this.offset.Y, this.image.Height * this.zoomFactor, this.ClientSize.Height));
        }

        private static float Clamp(float value, double size, int view)
        {
            if (size <= view)
            {
                return (float)((view - size) / 2);
            }

            return (float)Math.Max(view - size, Math.Min(0, value));
        }
    }
}
