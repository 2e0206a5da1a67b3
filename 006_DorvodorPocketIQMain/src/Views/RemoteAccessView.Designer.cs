using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class RemoteAccessView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
        	if (disposing && components != null) {
        		components.Dispose();
        	}
        	base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteAccessView));
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketLabelAccessStatus = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketButton1 = new Dorvodor.PocketIQ.Controls.PocketButton();
			this.pocketLabelDeviceName = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketLabelAccessStatus
			// 
			resources.ApplyResources(this.pocketLabelAccessStatus, "pocketLabelAccessStatus");
			this.pocketLabelAccessStatus.BackColor = System.Drawing.Color.White;
			this.pocketLabelAccessStatus.Name = "pocketLabelAccessStatus";
			// 
			// pocketButton1
			// 
			resources.ApplyResources(this.pocketButton1, "pocketButton1");
			this.pocketButton1.Name = "pocketButton1";
			this.pocketButton1.Click += new System.EventHandler(this.pocketButton1_Click);
			// 
			// pocketLabelDeviceName
			// 
			resources.ApplyResources(this.pocketLabelDeviceName, "pocketLabelDeviceName");
			this.pocketLabelDeviceName.BackColor = System.Drawing.Color.White;
			this.pocketLabelDeviceName.Name = "pocketLabelDeviceName";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pocketLabelDeviceName);
			this.panel1.Controls.Add(this.pocketButton1);
			this.panel1.Controls.Add(this.pocketLabelAccessStatus);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// RemoteAccessView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "RemoteAccessView";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        #endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelAccessStatus;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButton1;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelDeviceName;
		private System.Windows.Forms.Panel panel1;
    }
}
