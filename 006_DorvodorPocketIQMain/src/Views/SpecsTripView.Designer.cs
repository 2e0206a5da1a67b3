namespace Dorvodor.PocketIQ.Main.Views
{
	partial class SpecsTripView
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecsTripView));
			this.pocketTreeView1 = new Dorvodor.PocketIQ.Controls.PocketTreeView();
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketButtonSave = new Dorvodor.PocketIQ.Controls.PocketButton();
			this.SuspendLayout();
			// 
			// pocketTreeView1
			// 
			resources.ApplyResources(this.pocketTreeView1, "pocketTreeView1");
			this.pocketTreeView1.Name = "pocketTreeView1";
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketButtonSave
			// 
			resources.ApplyResources(this.pocketButtonSave, "pocketButtonSave");
			this.pocketButtonSave.Name = "pocketButtonSave";
			this.pocketButtonSave.Click += new System.EventHandler(this.pocketButtonSave_Click);
			// 
			// SpecsTripView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pocketButtonSave);
			this.Controls.Add(this.pocketTreeView1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "SpecsTripView";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketTreeView pocketTreeView1;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonSave;
	}
}
