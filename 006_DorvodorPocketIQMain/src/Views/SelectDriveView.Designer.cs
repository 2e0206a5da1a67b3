namespace Dorvodor.PocketIQ.Main.Views
{
	partial class SelectDriveView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDriveView));
            this.pocketLabel1 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonContinue = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.SuspendLayout();
            // 
            // pocketLabel1
            // 
            resources.ApplyResources(this.pocketLabel1, "pocketLabel1");
            this.pocketLabel1.BackColor = System.Drawing.Color.White;
            this.pocketLabel1.Name = "pocketLabel1";
            // 
            // pocketButtonCancel
            // 
            resources.ApplyResources(this.pocketButtonCancel, "pocketButtonCancel");
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Cancel;
            this.pocketButtonCancel.Click += new System.EventHandler(this.pocketButtonCancel_Click);
            // 
            // pocketButtonContinue
            // 
            resources.ApplyResources(this.pocketButtonContinue, "pocketButtonContinue");
            this.pocketButtonContinue.Name = "pocketButtonContinue";
            this.pocketButtonContinue.Click += new System.EventHandler(this.pocketButtonContinue_Click);
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // SelectDriveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketHeader1);
            this.Controls.Add(this.pocketButtonCancel);
            this.Controls.Add(this.pocketButtonContinue);
            this.Controls.Add(this.pocketLabel1);
            this.Name = "SelectDriveView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabel1;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonCancel;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonContinue;
		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
	}
}
