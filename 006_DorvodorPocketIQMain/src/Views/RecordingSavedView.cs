/*
 * Shows the result of a saved recording. Callers set VehicleId, SessionName and RecordingLength,
 * which only read and write label text, so the labels hold all of the view's state. The two
 * buttons are forwarded as the StartRecording and ViewRecording events. When the panel resizes,
 * the message label is stretched to fill the gap between the duration row and the buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Properties;
using OpenNETCF;
using OpenNETCF.Extensions;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class RecordingSavedView : PocketView, IRecordingSavedView
    {
        private Container components ;

        private PocketLabel pocketLabelSession;
        private PocketLabel pocketLabelSessionHeader;
        private PocketLabel pocketLabelChassis;
        private PocketLabel pocketLabelChassisHeader;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelDuration;
        private PocketLabel pocketLabelDurationHeader;
        private PocketLabel pocketLabelMessage;
        private PocketButton pocketButtonRecordAgain;
        private PocketButton pocketButtonViewRecording;
        private Panel panel1;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingSavedView));
            this.pocketLabelSession = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelSessionHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelChassis = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelChassisHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelDuration = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelDurationHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelMessage = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonRecordAgain = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonViewRecording = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketLabelSession
            // 
            resources.ApplyResources(this.pocketLabelSession, "pocketLabelSession");
            this.pocketLabelSession.Name = "pocketLabelSession";
            // 
            // pocketLabelSessionHeader
            // 
            resources.ApplyResources(this.pocketLabelSessionHeader, "pocketLabelSessionHeader");
            this.pocketLabelSessionHeader.Name = "pocketLabelSessionHeader";
            // 
            // pocketLabelChassis
            // 
            resources.ApplyResources(this.pocketLabelChassis, "pocketLabelChassis");
            this.pocketLabelChassis.Name = "pocketLabelChassis";
            // 
            // pocketLabelChassisHeader
            // 
            resources.ApplyResources(this.pocketLabelChassisHeader, "pocketLabelChassisHeader");
            this.pocketLabelChassisHeader.Name = "pocketLabelChassisHeader";
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketLabelDuration
            // 
            resources.ApplyResources(this.pocketLabelDuration, "pocketLabelDuration");
            this.pocketLabelDuration.Name = "pocketLabelDuration";
            // 
            // pocketLabelDurationHeader
            // 
            resources.ApplyResources(this.pocketLabelDurationHeader, "pocketLabelDurationHeader");
            this.pocketLabelDurationHeader.Name = "pocketLabelDurationHeader";
            // 
            // pocketLabelMessage
            // 
            resources.ApplyResources(this.pocketLabelMessage, "pocketLabelMessage");
            this.pocketLabelMessage.Name = "pocketLabelMessage";
            // 
            // pocketButtonRecordAgain
            // 
            resources.ApplyResources(this.pocketButtonRecordAgain, "pocketButtonRecordAgain");
            this.pocketButtonRecordAgain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pocketButtonRecordAgain.Name = "pocketButtonRecordAgain";
            this.pocketButtonRecordAgain.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Small;
            this.pocketButtonRecordAgain.Click += new System.EventHandler(this.pocketButtonRecordAgain_Click);
            // 
            // pocketButtonViewRecording
            // 
            resources.ApplyResources(this.pocketButtonViewRecording, "pocketButtonViewRecording");
            this.pocketButtonViewRecording.Name = "pocketButtonViewRecording";
            this.pocketButtonViewRecording.Click += new System.EventHandler(this.pocketButtonViewRecording_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonViewRecording);
            this.panel1.Controls.Add(this.pocketButtonRecordAgain);
            this.panel1.Controls.Add(this.pocketLabelMessage);
            this.panel1.Controls.Add(this.pocketLabelDuration);
            this.panel1.Controls.Add(this.pocketLabelDurationHeader);
            this.panel1.Controls.Add(this.pocketLabelSession);
            this.panel1.Controls.Add(this.pocketLabelSessionHeader);
            this.panel1.Controls.Add(this.pocketLabelChassis);
            this.panel1.Controls.Add(this.pocketLabelChassisHeader);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // RecordingSavedView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "RecordingSavedView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public event EventHandler StartRecording;
        public event EventHandler ViewRecording;

        public RecordingSavedView()
        {
            InitializeComponent();
            // These fonts are assigned after InitializeComponent, so they override whatever the
            // resource file applied to the header labels.
            pocketLabelChassisHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelSessionHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelDurationHeader.Font = PocketIq2Style.DefaultEmphasizedFont;
            // The buttons get white icons drawn over their text only on Windows Embedded Compact.
            // On other platforms they keep the designer settings and show no image.
            if(DevicePlatform.Instance.IsWindowsEmbeddedCompact)
            {
                pocketButtonRecordAgain.Image = Resources.record_white;
                pocketButtonRecordAgain.TextImageRelation = Dorvodor.PocketIQ.Controls.TextImageRelation.Overlay;
                pocketButtonViewRecording.Image = Resources.play_white;
                pocketButtonViewRecording.TextImageRelation = Dorvodor.PocketIQ.Controls.TextImageRelation.Overlay;
            }
        }

        public string VehicleId
        {
            get { return pocketLabelChassis.Text; }

            set { pocketLabelChassis.Text = value; }
        }

        public string SessionName
        {
            get { return pocketLabelSession.Text; }

            set { pocketLabelSession.Text = value; }
        }

        public TimeSpan RecordingLength
        {
            get
            {
                TimeSpan length = TimeSpan.Zero;
                try
                {
                    // The label holds only minutes and seconds, so "0:" is prefixed to parse it as
                    // hours:minutes:seconds. For example, "3:07" becomes "0:3:07", which gives 3
                    // minutes 7 seconds. Any text that fails to parse is swallowed and returns
                    // TimeSpan.Zero.
                    length = TimeSpan.Parse("0:" + pocketLabelDuration.Text);
                }
                catch(Exception)
                {
                }
                return length;
            }

            set
            {
                // Only the Minutes and Seconds components are written. 75 seconds displays as
                // "1:15", and 1 hour 2 minutes 5 seconds displays as "2:05".
                pocketLabelDuration.Text = string.Format("{0}:{1:00}", value.Minutes, value.Seconds);
            }
        }

        private void panel1_Resize( object sender, EventArgs e )
        {
            // This keeps 10-pixel margins around the message label. With the duration bottom at
            // 100, the button top at 300 and a 240-wide panel, the bounds become x 10, y 110,
            // width 220 and height 180, so the label ends 10 pixels above the button.
            pocketLabelMessage.Bounds = new Rectangle(10,
                                                      pocketLabelDuration.Bottom + 10,
                                                      panel1.Width - 10 - 10,
                                                      pocketButtonRecordAgain.Top - 10 - 10 - pocketLabelDuration.Bottom);
        }

        private void pocketButtonRecordAgain_Click( object sender, EventArgs e )
        {
            // With no handler attached the click does nothing. ViewRecording below follows the
            // same rule.
            if (StartRecording != null)
            {
                StartRecording(this, EventArgs.Empty);
            }
        }

        private void pocketButtonViewRecording_Click(object sender, EventArgs e)
        {
            if (ViewRecording != null)
            {
                ViewRecording(this, EventArgs.Empty);
            }
        }

    }

}
