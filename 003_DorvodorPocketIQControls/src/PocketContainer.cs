/*
 * Double-buffers painting for a host control that forwards its resize and paint calls here. A
 * 24-bit bitmap sized to the client area is rebuilt on each resize; each paint draws the
 * background into it, then the child PocketControls, then copies the invalidated area to the
 * screen. The host keeps ownership of the control, and Dispose frees only the bitmap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
    internal class PocketContainer : IDisposable
    {
        Control control;
        Bitmap buffer;

        public PocketContainer(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            this.control = control;
            this.CreateBuffer();
        }

        //========================================================================
        public event PaintEventHandler Draw;
        //========================================================================

        public void OnResize(EventArgs e)
        {
            this.CreateBuffer();
        }

        public void OnPaint(PaintEventArgs e)
        {
            using (Graphics g = Graphics.FromImage(this.buffer))
            {
                g.Clip = e.Graphics.Clip;

                this.OnDraw(new PaintEventArgs(g, e.ClipRectangle));

                if ((control.Site == null) || (!control.Site.DesignMode))
                {
                    // At run time only, children are drawn from the last index down to index 0, so
                    // the child at index 0, first in the z-order, ends up on top; each is clipped
                    // to the part of its bounds inside the invalidated area, and children wholly
                    // outside it are skipped.
                    for (int i = control.Controls.Count - 1; i >= 0; i--)
                    {
                        PocketControl pocket = control.Controls[i] as PocketControl;

                        if (pocket != null)
                        {
                            Rectangle bounds = Rectangle.Intersect(e.ClipRectangle, pocket.Bounds);

                            if (!bounds.IsEmpty)
                            {
                                g.Clip = new Region(bounds);

                                pocket.Draw(g);
                            }
                        }
                    }
                }

                //End using drawing code
                e.Graphics.DrawImage(this.buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
        }


        private void OnDraw(PaintEventArgs e)
        {
            // A Draw handler replaces the default background clear entirely, so it must paint the
            // whole region itself; the sender passed is this container, not the control.
            if (this.Draw != null)
            {
                this.Draw(this, e);
                return;
            }

            e.Graphics.Clear(this.control.BackColor);
        }

        private void CreateBuffer()
        {
            if (this.buffer != null)
                this.buffer.Dispose();

            // ClientSize decides whether a buffer exists and also gives its size.
            // The 24bpp format has no alpha channel.
            if ((this.control.ClientSize.Width > 0) && (this.control.ClientSize.Height > 0))
                this.buffer = new Bitmap(this.control.ClientSize.Width, this.control.ClientSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            else
                this.buffer = null;
        }

        public void Dispose()
        {
            if (this.buffer != null)
                this.buffer.Dispose();
        }
    }
}
