using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// A busy animation wait cursor contol
	/// <para/>
	/// To use, call the StartAnimation method.
	/// 
	/// Call StopAnimation to stop the animation.
    /// </summary>
    public class PocketBusyAnimation : System.Windows.Forms.Control
    {
        #region Fields
        /// <summary>
        /// Frames are keyed 0 to 7, the same range waitingStep cycles through.
        /// </summary>
        private Dictionary<int, Image> imageLookup;
        private Bitmap buffer;
        private int waitingStep;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerUpdate;

        #endregion Fields 

        #region Methods

        /// <summary>
        /// Throws away the loaded imageLookup
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                // Every frame image is disposed here. The control must not be painted after
                // disposal.
                foreach (var kvp in this.imageLookup)
                {
                    kvp.Value.Dispose();
                }

                if (this.buffer != null)
                   this.buffer.Dispose();

                this.timerUpdate.Enabled = false;
                this.timerUpdate.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timerUpdate = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 250;
            this.timerUpdate.Tick += new System.EventHandler(this.OnTimerUpdateTick);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Creates a new instance of the <see cref="PocketBusyAnimation"/> control
		/// </summary>
        public PocketBusyAnimation()
        {
            this.InitializeComponent();

            imageLookup = new Dictionary<int,Image>();
            imageLookup.Add(0, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_1);
            imageLookup.Add(1, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_2);
            imageLookup.Add(2, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_3);
            imageLookup.Add(3, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_4);
            imageLookup.Add(4, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_5);
            imageLookup.Add(5, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_6);
            imageLookup.Add(6, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_7);
            imageLookup.Add(7, Dorvodor.PocketIQ.Controls.Properties.Resources.Waiting_8);
            this.TabStop = false;
        }

		/// <summary>
		/// Starts the animation
		/// </summary>
        public void StartAnimation()
        {
            // Setting Enabled again while already running has no extra effect. Tick runs on the UI
            // thread, so no locking is needed around waitingStep.
            this.timerUpdate.Enabled = true;
        }

		/// <summary>
		/// Stops the animation.
		/// </summary>
        public void StopAnimation()
        {
            this.timerUpdate.Enabled = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer comes from OnResize, so painting assumes a resize has already happened.
            // The whole frame is drawn off-screen first, and then only the clip rectangle is
            // copied out.
            using (Graphics g = Graphics.FromImage(this.buffer))
            {
                // Clear the background color.
                g.Clear(this.BackColor);  
                
                // Stretch the current image over the entire control.
                Image img = imageLookup[this.waitingStep];
                // The frame is stretched to the control's full size without keeping its aspect
                // ratio.
                Rectangle destination = new Rectangle(0, 0, this.Width, this.Height);
                Rectangle source = new Rectangle(0, 0, img.Width, img.Height);
                g.DrawImage(img, destination, source, GraphicsUnit.Pixel);

                // Only update the parts of the buffer which need updated...
                e.Graphics.DrawImage(this.buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Overriden so all painting happens in the OnPaint method, 
        /// And we get the best flicker free rendering experience!
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // By ignoring the default behaviour, we eliminate flickering.
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.buffer != null)
                this.buffer.Dispose();

            // The buffer is rebuilt at the new size on every resize, so it always matches the
            // control's area. The previous buffer is disposed first.
            this.buffer = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height), PixelFormat.Format32bppRgb);
        }

        ///<summary>
        ///Advances the animation by one image and repaints the control
        ///</summary>
        private void OnTimerUpdateTick(object sender, EventArgs e)
        {
            this.waitingStep++;
            // Wraps after 8 because there are 8 frames. Adding a frame means changing this limit
            // and the lookup together.
            if (this.waitingStep == 8)
            {
                waitingStep = 0;
            }
            this.Invalidate();

        }
        #endregion Methods 
    }
}
