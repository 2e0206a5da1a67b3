using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
	partial class InstallApplicationsView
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallApplicationsView));
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketList = new Dorvodor.PocketIQ.Controls.PocketList();
			this.pocketButtonInstall = new Dorvodor.PocketIQ.Controls.PocketButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketList
			// 
			resources.ApplyResources(this.pocketList, "pocketList");
			this.pocketList.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.pocketList.GridLines = true;
			this.pocketList.HideSelection = false;
			this.pocketList.Name = "pocketList";
			this.pocketList.SelectedIndexChanged += new System.EventHandler(this.pocketList_SelectedIndexChanged);
			// 
			// pocketButtonInstall
			// 
			resources.ApplyResources(this.pocketButtonInstall, "pocketButtonInstall");
			this.pocketButtonInstall.Name = "pocketButtonInstall";
			this.pocketButtonInstall.Click += new System.EventHandler(this.pocketButtonInstall_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pocketButtonInstall);
			this.panel1.Controls.Add(this.pocketList);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// InstallApplicationsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "InstallApplicationsView";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketList pocketList;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonInstall;
		private System.Windows.Forms.Panel panel1;
	}
}
