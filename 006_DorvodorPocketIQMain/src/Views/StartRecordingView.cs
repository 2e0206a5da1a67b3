/*
 * Prompts the user to start a recording, showing the vehicle and session and one large record
 * button. Both properties only read and write label text, and a button click is forwarded as the
 * StartRecording event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Properties;
using OpenNETCF;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class StartRecordingView : PocketView, IStartRecordingView
    {
        public event EventHandler  StartRecording;
        private Container components ;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelChassis;
        private PocketLabel pocketLabelTruckId;
        private PocketLabel pocketLabelSession;
        private PocketLabel pocketLabelCategory;
        private PocketLabel pocketLabelInstructions;
        private PocketLabel pocketLabelReminder;
        private PocketButton pocketButtonRecord;
        private System.Windows.Forms.Panel panel1;

        public StartRecordingView()
        {
            InitializeComponent();
            // These assignments run after InitializeComponent, so they override the resource
            // values. The record button gets a 40-point Tahoma font, and its image sits over the
            // text because the designer sets the relation to Overlay.
            pocketLabelChassis.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelCategory.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketButtonRecord.Font = new Font("Tahoma", 40, FontStyle.Regular);
            pocketButtonRecord.Image = Resources.record_white;
        }

        private void pocketButtonRecord_Click( object sender, EventArgs e )
        {
            // With no handler attached the click is ignored.
            if (StartRecording != null)
            {
                StartRecording(this, EventArgs.Empty );
            }
        }

        public string SessionName
        {
            get { return pocketLabelSession.Text; }
            set { pocketLabelSession.Text = value; }
        }

        /// <summary>
        /// The vehicle id is stored in pocketLabelTruckId. pocketLabelChassis is only restyled in
        /// this class and is never written.
        /// </summary>
        public string VehicleId
        {
            get { return pocketLabelTruckId.Text; }
            set { pocketLabelTruckId.Text = value; }
        }

        #region Component Designer generated code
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

		#region Windows CE Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartRecordingView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelChassis = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelTruckId = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelSession = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCategory = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelInstructions = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelReminder = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonRecord = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketLabelChassis
            // 
            resources.ApplyResources(this.pocketLabelChassis, "pocketLabelChassis");
            this.pocketLabelChassis.Name = "pocketLabelChassis";
            // 
            // pocketLabelTruckId
            // 
            resources.ApplyResources(this.pocketLabelTruckId, "pocketLabelTruckId");
            this.pocketLabelTruckId.Name = "pocketLabelTruckId";
            // 
            // pocketLabelSession
            // 
            resources.ApplyResources(this.pocketLabelSession, "pocketLabelSession");
            this.pocketLabelSession.Name = "pocketLabelSession";
            // 
            // pocketLabelCategory
            // 
            resources.ApplyResources(this.pocketLabelCategory, "pocketLabelCategory");
            this.pocketLabelCategory.Name = "pocketLabelCategory";
            // 
            // pocketLabelInstructions
            // 
            resources.ApplyResources(this.pocketLabelInstructions, "pocketLabelInstructions");
            this.pocketLabelInstructions.Name = "pocketLabelInstructions";
            // 
            // pocketLabelReminder
            // 
            resources.ApplyResources(this.pocketLabelReminder, "pocketLabelReminder");
            this.pocketLabelReminder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(192)))));
            this.pocketLabelReminder.Name = "pocketLabelReminder";
            // 
            // pocketButtonRecord
            // 
            resources.ApplyResources(this.pocketButtonRecord, "pocketButtonRecord");
            this.pocketButtonRecord.Name = "pocketButtonRecord";
            this.pocketButtonRecord.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Small;
            this.pocketButtonRecord.TextImageRelation = Dorvodor.PocketIQ.Controls.TextImageRelation.Overlay;
            this.pocketButtonRecord.Click += new System.EventHandler(this.pocketButtonRecord_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonRecord);
            this.panel1.Controls.Add(this.pocketLabelReminder);
            this.panel1.Controls.Add(this.pocketLabelInstructions);
            this.panel1.Controls.Add(this.pocketLabelSession);
            this.panel1.Controls.Add(this.pocketLabelCategory);
            this.panel1.Controls.Add(this.pocketLabelTruckId);
            this.panel1.Controls.Add(this.pocketLabelChassis);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // StartRecordingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "StartRecordingView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		#endregion
    }
}
