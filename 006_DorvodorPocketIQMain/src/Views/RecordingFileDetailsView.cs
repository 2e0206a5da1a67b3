/*
 * Shows the details of one recording file as labelled rows painted straight onto the view, with
 * Play, Copy and Delete buttons that raise matching events. Each public property stores its value
 * and invalidates the view, so OnDraw repaints every row from the private fields. Button clicks
 * are forwarded as events with the view as sender. The constructor hides the Copy button and moves
 * Play into its place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class RecordingFileDetailsView : PocketView, IRecordingFileDetailsView
    {
        private string chassisNumber;
        private string vin;
        private string fileType;
        private string sessionName;
        private DateTime date;
        private TimeSpan duration;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers does not
        /// throw a null reference.
        /// </summary>
        public event EventHandler Play = delegate { };
        public event EventHandler Copy = delegate { };
        public event EventHandler Delete = delegate { };

        private IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonPlay;
        private PocketButton pocketButtonCopy;
        private PocketButton pocketButtonDelete;

        public RecordingFileDetailsView()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so OnDraw measures and draws with this style
            // font.
            Font = PocketIq2Style.DefaultFont;

            // Copy is hidden, and Play takes its vertical position from the resource layout so no
            // gap is left.
            pocketButtonCopy.Visible = false;
            pocketButtonPlay.Top = pocketButtonCopy.Top;
        }

        protected override void OnDraw(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);

            // Row height comes from the chassis number's measured text height. For example, a
            // height of 20 gives rows 30 pixels apart, starting 10 pixels below the header.
            var size = e.Graphics.MeasureString(ChassisNumber, Font);
            // Despite its name, this is the left x position of the label column.
            var width = 10;
            var padding = 10;

            var locationY = pocketHeader1.Bottom + padding;
            var height = (int)size.Height + padding;

            using (Brush brush = new SolidBrush(ForeColor))
            {
                // Values sit in a fixed column at x 200, while labels sit at x 10.
                var textLocationX = 200;

                e.Graphics.DrawString(string.Format("{0}:", Strings.TruckId), Font, brush, width, locationY); 
                e.Graphics.DrawString(chassisNumber, Font, brush, textLocationX, locationY); 
                locationY += height;

                e.Graphics.DrawString(string.Format("{0}:", Strings.Vin), Font, brush, width, locationY);
                e.Graphics.DrawString(vin, Font, brush, textLocationX, locationY); 
                locationY += height;

                e.Graphics.DrawString(string.Format("{0}:", Strings.FileType), Font, brush, width, locationY);
                e.Graphics.DrawString(fileType, Font, brush, textLocationX, locationY);
                locationY += height;

                e.Graphics.DrawString(string.Format("{0}:", Strings.Session), Font, brush, width, locationY);
                e.Graphics.DrawString(sessionName, Font, brush, textLocationX, locationY); 
                locationY += height;

                e.Graphics.DrawString(string.Format("{0}:", Strings.Date), Font, brush, width, locationY);
                // The general "g" format gives a short date and time in the culture held by
                // CustomResourceManager.
                e.Graphics.DrawString(date.ToString("g", CustomResourceManager.Instance.Culture), Font, brush, textLocationX, locationY); 
                locationY += height;

                e.Graphics.DrawString(string.Format("{0}:", Strings.Duration), Font, brush, width, locationY);
                // Only the minute and second parts are shown, so 1 hour 2 minutes 5 seconds reads
                // "02:05".
                e.Graphics.DrawString(string.Format("{0:00}:{1:00}", duration.Minutes, duration.Seconds), Font, brush, textLocationX, locationY);
            }

            base.OnDraw(e);
        }


        private void pocketButtonPlay_Click(object sender, EventArgs e)
        {
            Play(this, EventArgs.Empty);
        }

        private void pocketButtonCopy_Click(object sender, EventArgs e)
        {
            Copy(this, EventArgs.Empty);
        }

        private void pocketButtonDelete_Click(object sender, EventArgs e)
        {
            Delete(this, EventArgs.Empty);
        }


        /// <summary>
        /// Each setter calls Invalidate, so a new value appears on the next paint.
        /// </summary>
        public string ChassisNumber
        {
            get { return chassisNumber; }
            set
            {
                chassisNumber = value;
                Invalidate();
            }
        }

        public string Vin
        {
            get { return vin; }
            set
            {
                vin = value;
                Invalidate();
            }
        }

        public string FileType
        {
            get { return fileType; }
            set
            {
                fileType = value;
                Invalidate();
            }
        }

        public string SessionName
        {
            get { return sessionName; }
            set
            {
                sessionName = value;
                Invalidate();
            }
        }

        /// <summary>
        /// This property is backed by the date field that OnDraw formats.
        /// </summary>
        public DateTime DateTime
        {
            get { return date; }
            set
            {
                date = value;
                Invalidate();
            }
        }

        public TimeSpan Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                Invalidate();
            }
        }


        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and texts come from the form's resources, and each button's Click is
        /// wired to its forwarding handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingFileDetailsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButtonPlay = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonCopy = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonDelete = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonPlay
            // 
            resources.ApplyResources(this.pocketButtonPlay, "pocketButtonPlay");
            this.pocketButtonPlay.Name = "pocketButtonPlay";
            this.pocketButtonPlay.Click += new System.EventHandler(this.pocketButtonPlay_Click);
            // 
            // pocketButtonCopy
            // 
            resources.ApplyResources(this.pocketButtonCopy, "pocketButtonCopy");
            this.pocketButtonCopy.Name = "pocketButtonCopy";
            this.pocketButtonCopy.Click += new System.EventHandler(this.pocketButtonCopy_Click);
            // 
            // pocketButtonDelete
            // 
            resources.ApplyResources(this.pocketButtonDelete, "pocketButtonDelete");
            this.pocketButtonDelete.Name = "pocketButtonDelete";
            this.pocketButtonDelete.Click += new System.EventHandler(this.pocketButtonDelete_Click);
            // 
            // RecordingFileDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonDelete);
            this.Controls.Add(this.pocketButtonCopy);
            this.Controls.Add(this.pocketButtonPlay);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "RecordingFileDetailsView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
