namespace Dorvodor.PocketIQ.Main.Views
{
	partial class IndicatorLampControl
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
            this.pictureBoxLamp = new System.Windows.Forms.PictureBox();
            this.pocketLabelStatus = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.timer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // pictureBoxLamp
            // 
            this.pictureBoxLamp.BackColor = System.Drawing.Color.White;
            this.pictureBoxLamp.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxLamp.Name = "pictureBoxLamp";
            this.pictureBoxLamp.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxLamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pocketLabelStatus
            // 
            this.pocketLabelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pocketLabelStatus.Location = new System.Drawing.Point(73, 2);
            this.pocketLabelStatus.Name = "pocketLabelStatus";
            this.pocketLabelStatus.Size = new System.Drawing.Size(227, 67);
            this.pocketLabelStatus.TabIndex = 0;
            this.pocketLabelStatus.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // timer
            // 
            this.timer.Interval = 250;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // IndicatorLampControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureBoxLamp);
            this.Controls.Add(this.pocketLabelStatus);
            this.Name = "IndicatorLampControl";
            this.Size = new System.Drawing.Size(300, 70);
            this.ResumeLayout(false);

		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelStatus;
		private System.Windows.Forms.PictureBox pictureBoxLamp;
		private System.Windows.Forms.Timer timer;
	}
}
