namespace Dorvodor.PocketIQ.Main.Views
{
    partial class RecordDataView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordDataView));
            this.pocketLabelCategory = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCategoryHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelChassis = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelChassisHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButtonStop = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketLabelFaults = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelFaultsHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelTime = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelTimeHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonFlagEvent = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketLabelFlags = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelFlagsHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelRemaining = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelRemainingHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.timerFlashView = new System.Windows.Forms.Timer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketLabelCategory
            // 
            resources.ApplyResources(this.pocketLabelCategory, "pocketLabelCategory");
            this.pocketLabelCategory.Name = "pocketLabelCategory";
            // 
            // pocketLabelCategoryHeader
            // 
            resources.ApplyResources(this.pocketLabelCategoryHeader, "pocketLabelCategoryHeader");
            this.pocketLabelCategoryHeader.Name = "pocketLabelCategoryHeader";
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
            // pocketButtonStop
            // 
            resources.ApplyResources(this.pocketButtonStop, "pocketButtonStop");
            this.pocketButtonStop.Name = "pocketButtonStop";
            this.pocketButtonStop.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Alert;
            this.pocketButtonStop.Click += new System.EventHandler(this.pocketButtonStop_Click);
            // 
            // pocketLabelFaults
            // 
            resources.ApplyResources(this.pocketLabelFaults, "pocketLabelFaults");
            this.pocketLabelFaults.Name = "pocketLabelFaults";
            // 
            // pocketLabelFaultsHeader
            // 
            resources.ApplyResources(this.pocketLabelFaultsHeader, "pocketLabelFaultsHeader");
            this.pocketLabelFaultsHeader.Name = "pocketLabelFaultsHeader";
            // 
            // pocketLabelTime
            // 
            resources.ApplyResources(this.pocketLabelTime, "pocketLabelTime");
            this.pocketLabelTime.Name = "pocketLabelTime";
            // 
            // pocketLabelTimeHeader
            // 
            resources.ApplyResources(this.pocketLabelTimeHeader, "pocketLabelTimeHeader");
            this.pocketLabelTimeHeader.Name = "pocketLabelTimeHeader";
            // 
            // pocketButtonFlagEvent
            // 
            resources.ApplyResources(this.pocketButtonFlagEvent, "pocketButtonFlagEvent");
            this.pocketButtonFlagEvent.Name = "pocketButtonFlagEvent";
            this.pocketButtonFlagEvent.Click += new System.EventHandler(this.pocketButtonFlagEvent_Click);
            // 
            // pocketLabelFlags
            // 
            resources.ApplyResources(this.pocketLabelFlags, "pocketLabelFlags");
            this.pocketLabelFlags.Name = "pocketLabelFlags";
            // 
            // pocketLabelFlagsHeader
            // 
            resources.ApplyResources(this.pocketLabelFlagsHeader, "pocketLabelFlagsHeader");
            this.pocketLabelFlagsHeader.Name = "pocketLabelFlagsHeader";
            // 
            // pocketLabelRemaining
            // 
            resources.ApplyResources(this.pocketLabelRemaining, "pocketLabelRemaining");
            this.pocketLabelRemaining.Name = "pocketLabelRemaining";
            // 
            // pocketLabelRemainingHeader
            // 
            resources.ApplyResources(this.pocketLabelRemainingHeader, "pocketLabelRemainingHeader");
            this.pocketLabelRemainingHeader.Name = "pocketLabelRemainingHeader";
            // 
            // timerFlashView
            // 
            this.timerFlashView.Interval = 500;
            this.timerFlashView.Tick += new System.EventHandler(this.timerFlashView_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelFlags);
            this.panel1.Controls.Add(this.pocketLabelFlagsHeader);
            this.panel1.Controls.Add(this.pocketLabelRemaining);
            this.panel1.Controls.Add(this.pocketLabelRemainingHeader);
            this.panel1.Controls.Add(this.pocketButtonFlagEvent);
            this.panel1.Controls.Add(this.pocketLabelFaults);
            this.panel1.Controls.Add(this.pocketLabelFaultsHeader);
            this.panel1.Controls.Add(this.pocketLabelTime);
            this.panel1.Controls.Add(this.pocketLabelTimeHeader);
            this.panel1.Controls.Add(this.pocketButtonStop);
            this.panel1.Controls.Add(this.pocketLabelCategory);
            this.panel1.Controls.Add(this.pocketLabelCategoryHeader);
            this.panel1.Controls.Add(this.pocketLabelChassis);
            this.panel1.Controls.Add(this.pocketLabelChassisHeader);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // RecordDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "RecordDataView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCategory;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCategoryHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelChassis;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelChassisHeader;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonStop;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFaults;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFaultsHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelTime;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelTimeHeader;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonFlagEvent;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFlags;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFlagsHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelRemaining;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelRemainingHeader;
        private System.Windows.Forms.Timer timerFlashView;
        private System.Windows.Forms.Panel panel1;
    }
}
