using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	public partial class GuiExtensionView : PocketView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public PocketHeader pocketHeader1;
		public PocketPanel pocketPanel1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketPanel1 = new Dorvodor.PocketIQ.Controls.PocketPanel();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
			this.pocketHeader1.Name = "pocketHeader1";
			this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
			// 
			// pocketPanel1
			// 
			this.pocketPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pocketPanel1.Location = new System.Drawing.Point(0, 60);
			this.pocketPanel1.Name = "pocketPanel1";
			this.pocketPanel1.Size = new System.Drawing.Size(720, 1040);
			// 
			// GuiExtensionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.Controls.Add(this.pocketPanel1);
			this.Controls.Add(this.pocketHeader1);
			this.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Regular);
			this.Name = "GuiExtensionView";
			this.Size = new System.Drawing.Size(720, 1100);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
