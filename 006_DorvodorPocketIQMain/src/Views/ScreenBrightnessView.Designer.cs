using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;


namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ScreenBrightnessView
    {
        private Timer        batteryBacklightTimer = new Timer();
        private Timer        acBacklightTimer      = new Timer();

        private PocketHeader pocketHeader1;
        private TrackBar trackBarACBacklightLevel;
        private PocketLabel labelInstructions;
        private PocketLabel labelAcLow;
        private PocketLabel labelAcHigh;
        private PocketLabel labelBatteryHigh;
        private PocketLabel labelBatteryLow;
        private TrackBar trackBarBatteryBacklightLevel;
        private PocketLabel labelOnBattery;
        private PocketLabel labelOnAc;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenBrightnessView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.trackBarACBacklightLevel = new System.Windows.Forms.TrackBar();
            this.labelInstructions = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelAcLow = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelAcHigh = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelBatteryHigh = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelBatteryLow = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.trackBarBatteryBacklightLevel = new System.Windows.Forms.TrackBar();
            this.labelOnBattery = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelOnAc = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // trackBarACBacklightLevel
            // 
            resources.ApplyResources(this.trackBarACBacklightLevel, "trackBarACBacklightLevel");
            this.trackBarACBacklightLevel.LargeChange = 25;
            this.trackBarACBacklightLevel.Maximum = 255;
            this.trackBarACBacklightLevel.Minimum = 55;
            this.trackBarACBacklightLevel.Name = "trackBarACBacklightLevel";
            this.trackBarACBacklightLevel.TabStop = false;
            this.trackBarACBacklightLevel.TickFrequency = 25;
            this.trackBarACBacklightLevel.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarACBacklightLevel.Value = 55;
            this.trackBarACBacklightLevel.ValueChanged += new System.EventHandler(this.TrackBarACBacklightLevel_ValueChanged);
            // 
            // labelInstructions
            // 
            resources.ApplyResources(this.labelInstructions, "labelInstructions");
            this.labelInstructions.Name = "labelInstructions";
            // 
            // labelAcLow
            // 
            resources.ApplyResources(this.labelAcLow, "labelAcLow");
            this.labelAcLow.Name = "labelAcLow";
            // 
            // labelAcHigh
            // 
            resources.ApplyResources(this.labelAcHigh, "labelAcHigh");
            this.labelAcHigh.Name = "labelAcHigh";
            // 
            // labelBatteryHigh
            // 
            resources.ApplyResources(this.labelBatteryHigh, "labelBatteryHigh");
            this.labelBatteryHigh.Name = "labelBatteryHigh";
            // 
            // labelBatteryLow
            // 
            resources.ApplyResources(this.labelBatteryLow, "labelBatteryLow");
            this.labelBatteryLow.Name = "labelBatteryLow";
            // 
            // trackBarBatteryBacklightLevel
            // 
            resources.ApplyResources(this.trackBarBatteryBacklightLevel, "trackBarBatteryBacklightLevel");
            this.trackBarBatteryBacklightLevel.LargeChange = 25;
            this.trackBarBatteryBacklightLevel.Maximum = 255;
            this.trackBarBatteryBacklightLevel.Minimum = 55;
            this.trackBarBatteryBacklightLevel.Name = "trackBarBatteryBacklightLevel";
            this.trackBarBatteryBacklightLevel.TabStop = false;
            this.trackBarBatteryBacklightLevel.TickFrequency = 25;
            this.trackBarBatteryBacklightLevel.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarBatteryBacklightLevel.Value = 55;
            this.trackBarBatteryBacklightLevel.ValueChanged += new System.EventHandler(this.TrackBarBatteryBacklightLevel_ValueChanged);
            // 
            // labelOnBattery
            // 
            resources.ApplyResources(this.labelOnBattery, "labelOnBattery");
            this.labelOnBattery.Name = "labelOnBattery";
            // 
            // labelOnAc
            // 
            resources.ApplyResources(this.labelOnAc, "labelOnAc");
            this.labelOnAc.Name = "labelOnAc";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelOnAc);
            this.panel1.Controls.Add(this.labelOnBattery);
            this.panel1.Controls.Add(this.labelBatteryHigh);
            this.panel1.Controls.Add(this.labelBatteryLow);
            this.panel1.Controls.Add(this.trackBarBatteryBacklightLevel);
            this.panel1.Controls.Add(this.labelAcHigh);
            this.panel1.Controls.Add(this.labelAcLow);
            this.panel1.Controls.Add(this.labelInstructions);
            this.panel1.Controls.Add(this.trackBarACBacklightLevel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ScreenBrightnessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ScreenBrightnessView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
