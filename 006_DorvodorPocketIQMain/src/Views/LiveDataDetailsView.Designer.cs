namespace Dorvodor.PocketIQ.Main.Views
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dorvodor.PocketIQ.Controls;

    partial class LiveDataDetailsView
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketValueLabel1 = new Dorvodor.PocketIQ.Controls.PocketValueLabel();
            this.pocketLabelName = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Data Details";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketValueLabel1);
            this.panel1.Controls.Add(this.pocketLabelName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketValueLabel1
            // 
            this.pocketValueLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketValueLabel1.BackColor = System.Drawing.Color.White;
            this.pocketValueLabel1.Location = new System.Drawing.Point(25, 224);
            this.pocketValueLabel1.MaximumValue = null;
            this.pocketValueLabel1.Name = "pocketValueLabel1";
            this.pocketValueLabel1.Size = new System.Drawing.Size(670, 780);
            // 
            // pocketLabelName
            // 
            this.pocketLabelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelName.BackColor = System.Drawing.Color.White;
            this.pocketLabelName.Location = new System.Drawing.Point(27, 40);
            this.pocketLabelName.Name = "pocketLabelName";
            this.pocketLabelName.Size = new System.Drawing.Size(668, 150);
            this.pocketLabelName.TabIndex = 5;
            // 
            // LiveDataDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "LiveDataDetailsView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Panel panel1;
        private PocketValueLabel pocketValueLabel1;
        private PocketLabel pocketLabelName;
    }
}
