/*
 * A Windows Forms control that shows either a PocketImage or a standard Image. Setting either
 * source clears the other and repaints, so at most one is non-null after a setter runs. OnPaint
 * draws into an off-screen bitmap the size of the control, filled with BackColor. It places
 * whichever source is set according to SizeMode, then copies only the invalidated region to the
 * screen. The Reset and ShouldSerialize method pairs tell the designer which property values
 * differ from their defaults.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketPictureBox : Control
    {
        /// <summary>
        /// Standard image source; OnPaint only uses it when pocketImage is null.
        /// </summary>
        private Image image;
        private PocketImage pocketImage;
        private PictureBoxSizeMode sizeMode;
        private IContainer components;

        public PocketPictureBox()
        {
            InitializeComponent();

            sizeMode = PictureBoxSizeMode.Normal;
        }

        #region Properties
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                if (image != value)
                {
                    image = value;
                    // Clearing the other source matters because OnPaint checks pocketImage first
                    // and would otherwise keep drawing the old PocketImage.
                    pocketImage = null;
                    this.Invalidate();
                }
            }
        }

        public PocketImage PocketImage
        {
            get
            {
                return pocketImage;
            }
            set
            {
                if (pocketImage != value)
                {
                    pocketImage = value;
                    // Clearing the standard image keeps the two sources exclusive, mirroring the
                    // Image setter.
                    image = null;
                    this.Invalidate();
                }
            }
        }

        public PictureBoxSizeMode SizeMode
        {
            get
            {
                return sizeMode;
            }
            set
            {
                if (sizeMode != value)
                {
                    sizeMode = value;
                    // Placement depends entirely on SizeMode, so any change needs a full repaint.
                    this.Invalidate();
                }
            }
        } 
        #endregion

        #region Draw
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing to a control-sized buffer and blitting it once avoids visible flicker from
            // clearing and drawing directly on screen.
            using (Bitmap buffer = new Bitmap(this.Width, this.Height))
            using (Graphics g = Graphics.FromImage(buffer))
            {
                g.Clear(this.BackColor);

                if (pocketImage != null)
                {
                    Rectangle destRect;
                    Rectangle sourceRect = new Rectangle(0, 0, pocketImage.Width, pocketImage.Height);
                    switch (sizeMode)
                    {
                        case PictureBoxSizeMode.CenterImage:
                            // Centering example: a 200-pixel-wide client and a 50-pixel image give
                            // x = (200 - 50) / 2 = 75. An image wider than the client gets a
                            // negative offset and is cropped equally on both sides.
                            destRect = new Rectangle((this.ClientRectangle.Width - pocketImage.Width) / 2,
                                                     (this.ClientRectangle.Height - pocketImage.Height) / 2,
                                                     pocketImage.Width,
                                                     pocketImage.Height);
                            break;
                        case PictureBoxSizeMode.Normal:
                            destRect = new Rectangle(0, 0, pocketImage.Width, pocketImage.Height);
                            break;
                        case PictureBoxSizeMode.StretchImage:
                            // Stretch fills the whole client area without keeping the aspect
                            // ratio.
                            destRect = this.ClientRectangle;
                            break;
                        default:
                            // Any mode not handled above falls back to Normal placement at the
                            // top-left, unscaled.
                            destRect = new Rectangle(0, 0, pocketImage.Width, pocketImage.Height);    // same as normal it seems
                            break;
                    }

                    // The PocketImage renders itself into destRect on the buffer's Graphics.
                    pocketImage.Draw(g, destRect);

                }
                else if (image != null)
                {
                    Rectangle sourceRect = new Rectangle(0, 0, image.Width, image.Height);
                    Rectangle destRect;
                    switch (sizeMode)
                    {
                        case PictureBoxSizeMode.CenterImage:
                            destRect = new Rectangle((this.ClientRectangle.Width - image.Width) / 2,
                                                     (this.ClientRectangle.Height - image.Height) / 2,
                                                     image.Width,
                                                     image.Height);
                            break;
                        case PictureBoxSizeMode.Normal:
                            destRect = new Rectangle(0, 0, image.Width, image.Height);
                            break;
                        case PictureBoxSizeMode.StretchImage:
                            destRect = this.ClientRectangle;
                            break;
                        default:
                            destRect = new Rectangle(0, 0, image.Width, image.Height);    // same as normal it seems
                            break;
                    }

                    // The source rectangle covers the whole image, so the full image is scaled
                    // into destRect.
                    g.DrawImage(image, destRect, sourceRect, GraphicsUnit.Pixel);
                }

                // The buffer and the control share one coordinate space, so the clip rectangle
                // serves as both source and destination, copying only the area that needs
                // repainting.
                e.Graphics.DrawImage(buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }

            // The base call raises the Paint event after the buffer is on screen, so handlers draw
            // on top of the image.
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty so the background is never erased separately; the buffer already paints every
        /// pixel, and an extra erase would flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #endregion

        #region Default Properties
        private void ResetImage()
        {
            this.Image = null;
        }

        /// <summary>
        /// The designer finds ShouldSerialize and Reset methods by name, so these pairs need not be
        /// public.
        /// </summary>
        private bool ShouldSerializeImage()
        {
            return image != null;
        }

        private void ResetSizeMode()
        {
            this.SizeMode = PictureBoxSizeMode.Normal;
        }

        private bool ShouldSerializeSizeMode()
        {
            // Normal is the value set in the constructor, so only other modes are persisted.
            return sizeMode != PictureBoxSizeMode.Normal;
        } 
        #endregion

        #region Disposable
        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent and owned by this
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        } 
        #endregion

    }
}
