using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class NetworkAdapterStatusView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkAdapterStatusView));
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketLabelStatus = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelIPAddress = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelSetIPAddress = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelMask = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelSetMask = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelGateway = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelSetGateway = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelError = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketButtonExit = new Dorvodor.PocketIQ.Controls.PocketButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketLabelStatus
			// 
			resources.ApplyResources(this.pocketLabelStatus, "pocketLabelStatus");
			this.pocketLabelStatus.BackColor = System.Drawing.Color.White;
			this.pocketLabelStatus.Name = "pocketLabelStatus";
			// 
			// pocketLabelIPAddress
			// 
			this.pocketLabelIPAddress.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pocketLabelIPAddress, "pocketLabelIPAddress");
			this.pocketLabelIPAddress.Name = "pocketLabelIPAddress";
			// 
			// pocketLabelSetIPAddress
			// 
			resources.ApplyResources(this.pocketLabelSetIPAddress, "pocketLabelSetIPAddress");
			this.pocketLabelSetIPAddress.BackColor = System.Drawing.Color.White;
			this.pocketLabelSetIPAddress.Name = "pocketLabelSetIPAddress";
			// 
			// pocketLabelMask
			// 
			this.pocketLabelMask.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pocketLabelMask, "pocketLabelMask");
			this.pocketLabelMask.Name = "pocketLabelMask";
			// 
			// pocketLabelSetMask
			// 
			resources.ApplyResources(this.pocketLabelSetMask, "pocketLabelSetMask");
			this.pocketLabelSetMask.BackColor = System.Drawing.Color.White;
			this.pocketLabelSetMask.Name = "pocketLabelSetMask";
			// 
			// pocketLabelGateway
			// 
			this.pocketLabelGateway.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pocketLabelGateway, "pocketLabelGateway");
			this.pocketLabelGateway.Name = "pocketLabelGateway";
			// 
			// pocketLabelSetGateway
			// 
			resources.ApplyResources(this.pocketLabelSetGateway, "pocketLabelSetGateway");
			this.pocketLabelSetGateway.BackColor = System.Drawing.Color.White;
			this.pocketLabelSetGateway.Name = "pocketLabelSetGateway";
			// 
			// pocketLabelError
			// 
			resources.ApplyResources(this.pocketLabelError, "pocketLabelError");
			this.pocketLabelError.ForeColor = System.Drawing.Color.Red;
			this.pocketLabelError.Name = "pocketLabelError";
			// 
			// pocketButtonExit
			// 
			resources.ApplyResources(this.pocketButtonExit, "pocketButtonExit");
			this.pocketButtonExit.Name = "pocketButtonExit";
			this.pocketButtonExit.Click += new System.EventHandler(this.pocketButtonExit_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pocketButtonExit);
			this.panel1.Controls.Add(this.pocketLabelError);
			this.panel1.Controls.Add(this.pocketLabelSetGateway);
			this.panel1.Controls.Add(this.pocketLabelGateway);
			this.panel1.Controls.Add(this.pocketLabelSetMask);
			this.panel1.Controls.Add(this.pocketLabelMask);
			this.panel1.Controls.Add(this.pocketLabelSetIPAddress);
			this.panel1.Controls.Add(this.pocketLabelIPAddress);
			this.panel1.Controls.Add(this.pocketLabelStatus);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// NetworkAdapterStatusView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "NetworkAdapterStatusView";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        #endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelStatus;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelIPAddress;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelSetIPAddress;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelMask;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelSetMask;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelGateway;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelSetGateway;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelError;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonExit;
		private System.Windows.Forms.Panel panel1;
    }
}
