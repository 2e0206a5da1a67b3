namespace Dorvodor.PocketIQ.Main.Views
{
	partial class ConfigureView
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureView));
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketList1
			// 
			resources.ApplyResources(this.pocketList1, "pocketList1");
			this.pocketList1.Name = "pocketList1";
			this.pocketList1.ItemActivate += new System.EventHandler(this.pocketList1_ItemActivate);
			// 
			// ConfigureView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pocketList1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "ConfigureView";
			this.ResumeLayout(false);
		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketList pocketList1;
	}
}
