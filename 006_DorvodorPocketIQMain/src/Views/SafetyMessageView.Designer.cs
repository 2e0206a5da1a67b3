namespace Dorvodor.PocketIQ.Main.Views
{
    partial class SafetyMessageView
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

        private void InitializeComponent()
        {
            this.simpleBrowser = new Dorvodor.IQ.SimpleHtml.SimpleBrowser();
            this.pocketLabelHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketButtonOK = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleBrowser
            // 
            this.simpleBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleBrowser.Location = new System.Drawing.Point(0, 0);
            this.simpleBrowser.Name = "simpleBrowser";
            this.simpleBrowser.Size = new System.Drawing.Size(720, 924);
            this.simpleBrowser.TabIndex = 0;
            // 
            // pocketLabelHeader
            // 
            this.pocketLabelHeader.BackColor = System.Drawing.Color.Black;
            this.pocketLabelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketLabelHeader.Font = new System.Drawing.Font("Tahoma", 36F, System.Drawing.FontStyle.Regular);
            this.pocketLabelHeader.ForeColor = System.Drawing.Color.Yellow;
            this.pocketLabelHeader.Location = new System.Drawing.Point(0, 0);
            this.pocketLabelHeader.Name = "pocketLabelHeader";
            this.pocketLabelHeader.Size = new System.Drawing.Size(720, 60);
            this.pocketLabelHeader.TabIndex = 1;
            this.pocketLabelHeader.Text = "Caution";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.simpleBrowser);
            this.panel1.Controls.Add(this.pocketButtonOK);
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketButtonOK
            // 
            this.pocketButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonOK.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonOK.Name = "pocketButtonOK";
            this.pocketButtonOK.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonOK.TabIndex = 3;
            this.pocketButtonOK.Text = "OK";
            this.pocketButtonOK.Click += new System.EventHandler(this.pocketButtonOK_Click);
            // 
            // SafetyMessageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketLabelHeader);
            this.Name = "SafetyMessageView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonOK;
        public Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelHeader;
        public Dorvodor.IQ.SimpleHtml.SimpleBrowser simpleBrowser;
    }
}
