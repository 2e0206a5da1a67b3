namespace Dorvodor.PocketIQ.Main.Views
{
    partial class MessageView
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
            this.pocketButton1 = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButton2 = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketAlert1 = new Dorvodor.PocketIQ.Controls.PocketAlert();
            this.SuspendLayout();
            // 
            // pocketButton1
            // 
            this.pocketButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButton1.Location = new System.Drawing.Point(70, 227);
            this.pocketButton1.Name = "pocketButton1";
            this.pocketButton1.Size = new System.Drawing.Size(100, 26);
            this.pocketButton1.TabIndex = 0;
            this.pocketButton1.Click += new System.EventHandler(this.pocketButton1_Click);
            // 
            // pocketButton2
            // 
            this.pocketButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButton2.Location = new System.Drawing.Point(70, 259);
            this.pocketButton2.Name = "pocketButton2";
            this.pocketButton2.Size = new System.Drawing.Size(100, 26);
            this.pocketButton2.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Secondary;
            this.pocketButton2.TabIndex = 1;
            this.pocketButton2.Click += new System.EventHandler(this.pocketButton2_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(240, 25);
            // 
            // pocketAlert1
            // 
            this.pocketAlert1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketAlert1.Location = new System.Drawing.Point(3, 31);
            this.pocketAlert1.Name = "pocketAlert1";
            this.pocketAlert1.Size = new System.Drawing.Size(234, 190);
            this.pocketAlert1.Visible = false;
            // 
            // MessageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketAlert1);
            this.Controls.Add(this.pocketHeader1);
            this.Controls.Add(this.pocketButton2);
            this.Controls.Add(this.pocketButton1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.Name = "MessageView";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketButton pocketButton1;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButton2;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Dorvodor.PocketIQ.Controls.PocketAlert pocketAlert1;
    }
}
