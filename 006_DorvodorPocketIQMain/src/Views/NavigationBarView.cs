/*
 * Draws a navigation bar split into a back half and a home half, and turns taps on those halves
 * into BackClicked and HomeClicked events. Each half's bounds depend on backArrowOnLeft, which the
 * constructor sets to false, so home takes the left half and back the right. A press inside an
 * enabled half marks it selected, so that OnPaint fills it with the highlight colour. A release
 * inside the same half raises that button's event, and every release clears the selection and
 * repaints. BackEnabled and HomeEnabled pick between normal and disabled icons and gate both press
 * and release handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class NavigationBarView : Dorvodor.PocketIQ.Controls.PocketView,
        INavigationBarView
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Backing fields for BackEnabled and HomeEnabled; both start false, so both buttons are
        /// disabled until a caller enables them.
        /// </summary>
        private bool backButtonEnabled;

        private bool homeButtonEnabled;

        /// <summary>
        /// Set by a press inside an enabled half and cleared on every mouse up; at most one is set,
        /// because the back test in OnMouseDown stops the home test.
        /// </summary>
        private bool backButtonSelected;

        private bool homeButtonSelected;

        /// <summary>
        /// When false, back takes the right half and home the left; only the constructor assigns
        /// it.
        /// </summary>
        private bool backArrowOnLeft;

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
            this.SuspendLayout();
            // 
            // NavigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "NavigationView";
            this.Size = new System.Drawing.Size(720, 100);
            this.ResumeLayout(false);

        }

        public NavigationBarView()
        {
            this.InitializeComponent();
            backArrowOnLeft = false;
        }

        /// <summary>
        /// The halves come from integer division, so with an odd width such as 721 each half is 360
        /// wide and the last pixel column belongs to neither half.
        /// </summary>
        private Rectangle BackButtonBounds
        {
            get
            {
                if (backArrowOnLeft)
                {
                    return new Rectangle(0, 0, this.Width / 2, this.Height);
                }
                else
                {
                    return new Rectangle(this.Width / 2, 0, this.Width / 2, this.Height);                    
                }
            }
        }

        /// <summary>
        /// Centres the back icon in its half: for a 720x100 bar and a 64x64 icon, the half starts
        /// at 360, so x = 360 + (360 - 64) / 2 = 508 and y = (100 - 64) / 2 = 18.
        /// </summary>
        private Rectangle BackImageBounds
        {
            get
            {
                Rectangle backButton = this.BackButtonBounds;
                return new Rectangle(
                   backButton.X + (backButton.Width - Dorvodor.PocketIQ.Main.Properties.Resources.backhd.Width) / 2,
                        (backButton.Height - Dorvodor.PocketIQ.Main.Properties.Resources.backhd.Height) / 2,
                        Dorvodor.PocketIQ.Main.Properties.Resources.backhd.Width,
                        Dorvodor.PocketIQ.Main.Properties.Resources.backhd.Height);
            }
        }

        private Rectangle HomeButtonBounds
        {
            get
            {
                if (backArrowOnLeft)
                {
                    return new Rectangle(this.Width / 2, 0, this.Width / 2, this.Height);
                }
                else
                {
                    return new Rectangle(0, 0, this.Width / 2, this.Height);
                }
            }
        }

        /// <summary>
        /// Uses the same centring as BackImageBounds, but with the home half and the home icon; the
        /// local named backButton holds the home bounds.
        /// </summary>
        private Rectangle HomeImageBounds
        {
            get
            {
                Rectangle backButton = this.HomeButtonBounds;
                return new Rectangle(
                   backButton.X + (backButton.Width - Dorvodor.PocketIQ.Main.Properties.Resources.homehd.Width) / 2,
                        (backButton.Height - Dorvodor.PocketIQ.Main.Properties.Resources.homehd.Height ) / 2,
                        Dorvodor.PocketIQ.Main.Properties.Resources.homehd.Width,
                        Dorvodor.PocketIQ.Main.Properties.Resources.homehd.Height);
            }
        }

        /// <summary>
        /// Composes the whole bar in an off-screen bitmap and then copies just the clip rectangle
        /// to the screen with a single draw call.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(this.BackColor);

                    // The highlight is painted before the icons so it sits under them; if both
                    // flags were set, only the back half would be filled.
                    if (backButtonSelected || homeButtonSelected)
                    {
                        using (Brush b = new SolidBrush(Dorvodor.PocketIQ.Controls.PocketIq2Style.Highlight))
                        {
                            if (backButtonSelected)
                            {
                                g.FillRectangle(b, this.BackButtonBounds);
                            }
                            else
                            {
                                g.FillRectangle(b, this.HomeButtonBounds);
                            }
                        }
                    }

                    // Each icon is drawn from the top-left 64x64 pixel region of its image, scaled
                    // into its image bounds, with its corner colour keyed out.
                    if(this.BackEnabled)
                    {
                        System.Drawing.Imaging.ImageAttributes ia = this.GetImageAttributes(Dorvodor.PocketIQ.Main.Properties.Resources.backhd);

                        g.DrawImage(Dorvodor.PocketIQ.Main.Properties.Resources.backhd, this.BackImageBounds, 0, 0, 64, 64, System.Drawing.GraphicsUnit.Pixel, ia);
                    }
                    else
                    {
                        System.Drawing.Imaging.ImageAttributes ia = this.GetImageAttributes(Dorvodor.PocketIQ.Main.Properties.Resources.backhd_disabled);

                        g.DrawImage(Dorvodor.PocketIQ.Main.Properties.Resources.backhd_disabled, this.BackImageBounds, 0, 0, 64, 64, System.Drawing.GraphicsUnit.Pixel, ia);
                    }

                    if (this.HomeEnabled)
                    {
                        System.Drawing.Imaging.ImageAttributes ia = this.GetImageAttributes(Dorvodor.PocketIQ.Main.Properties.Resources.homehd);

                        g.DrawImage(Dorvodor.PocketIQ.Main.Properties.Resources.homehd, this.HomeImageBounds, 0, 0, 64, 64, System.Drawing.GraphicsUnit.Pixel, ia);
                    }
                    else
                    {
                        System.Drawing.Imaging.ImageAttributes ia = this.GetImageAttributes(Dorvodor.PocketIQ.Main.Properties.Resources.homehd_disabled);

                        g.DrawImage(Dorvodor.PocketIQ.Main.Properties.Resources.homehd_disabled, this.HomeImageBounds, 0, 0, 64, 64, System.Drawing.GraphicsUnit.Pixel, ia);
                    }


                    // The source and destination rectangles are the same, so the bitmap's pixels
                    // land at the same position on screen.
                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// OnPaint clears and redraws every pixel it copies, so the base background erase is
        /// skipped here.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing.
        }

        /// <summary>
        /// Back is tested first and sets handled, so one press selects at most one button; a press
        /// on a disabled half or outside both halves selects nothing but still reaches
        /// base.OnMouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool handled = false;

            if (BackEnabled)
            {
                Rectangle backButton = this.BackButtonBounds;
                if (backButton.Contains(e.X, e.Y))
                {
                    backButtonSelected = true;
                    Invalidate();
                    handled = true;
                }
            }

            if (!handled && HomeEnabled)
            {
                Rectangle homeButton = this.HomeButtonBounds;
                if (homeButton.Contains(e.X, e.Y))
                {
                    homeButtonSelected = true;

                    Invalidate();
                }
            }


            base.OnMouseDown(e);
        }

        private EventHandler backClicked;

        /// <summary>
        /// Like HomeClicked below, add and remove lock this instance, so concurrent subscriptions
        /// cannot lose a handler.
        /// </summary>
        public event EventHandler BackClicked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.backClicked += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.backClicked -= value;
            }
        }

        private EventHandler homeClicked;

        public event EventHandler HomeClicked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.homeClicked += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.homeClicked -= value;
            }
        }

        /// <summary>
        /// A click needs both the press and the release inside the same enabled half; a press on
        /// back that is released over home raises nothing, because homeButtonSelected was never
        /// set.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool handled = false;

            if (BackEnabled)
            {
                if (backButtonSelected)
                {
                    Rectangle backButton = this.BackButtonBounds;
                    if (backButton.Contains(e.X, e.Y))
                    {
                        handled = true;
                        if (this.backClicked != null)
                        {
                            this.backClicked(this, System.EventArgs.Empty);
                        }
                    }
                }
            }

            if (!handled && HomeEnabled)
            {
                if (homeButtonSelected)
                {
                    Rectangle homeButton = this.HomeButtonBounds;
                    if (homeButton.Contains(e.X, e.Y))
                    {
                        if (this.homeClicked != null)
                        {
                            this.homeClicked(this, System.EventArgs.Empty);
                        }
                    }
                }
            }


            // The selection is cleared on every release, even one outside both halves, so the
            // highlight disappears when the press ends.
            backButtonSelected = false;
            homeButtonSelected = false;
            this.Invalidate();

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Makes the colour of the image's top-left pixel transparent; using that one colour as
        /// both the low and high key removes exactly that colour wherever it appears in the image.
        /// </summary>
        private System.Drawing.Imaging.ImageAttributes GetImageAttributes(Bitmap image)
        {
            System.Drawing.Imaging.ImageAttributes ia =
                new System.Drawing.Imaging.ImageAttributes();
            // GetPixel reads only the corner pixel, so the image needs at least one pixel.
            Color key = image.GetPixel(0, 0);
            ia.SetColorKey(key, key);

            return ia;
        }

        /// <summary>
        /// The setter repaints only when the value actually changes; disabling a button while it is
        /// pressed blocks its click, because OnMouseUp checks the flag again.
        /// </summary>
        public bool BackEnabled
        {
            get
            {
                return this.backButtonEnabled;
            }
            set
            {
                if (this.backButtonEnabled != value)
                {
                    backButtonEnabled = value;
                    this.Invalidate();
                }
            }
        }

        public bool HomeEnabled
        {
            get
            {
                return this.homeButtonEnabled;
            }
            set
            {
                if (this.homeButtonEnabled != value)
                {
                    this.homeButtonEnabled = value;
                    this.Invalidate();
                }
            }
        }
    }
}
