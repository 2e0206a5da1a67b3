namespace Dorvodor.PocketIQ.Main.Views
{
    partial class PrintOrSaveView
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
            this.pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonContinue = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.radioButtonSave = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.radioButtonPrint = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketButtonCancel
            // 
            this.pocketButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pocketButtonCancel.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Secondary;
            this.pocketButtonCancel.TabIndex = 6;
            this.pocketButtonCancel.Text = "Cancel";
            this.pocketButtonCancel.Click += new System.EventHandler(this.pocketButtonCancel_Click);
            // 
            // pocketButtonContinue
            // 
            this.pocketButtonContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonContinue.Location = new System.Drawing.Point(365, 930);
            this.pocketButtonContinue.Name = "pocketButtonContinue";
            this.pocketButtonContinue.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonContinue.TabIndex = 5;
            this.pocketButtonContinue.Text = "Continue";
            this.pocketButtonContinue.Click += new System.EventHandler(this.pocketButtonContinue_Click);
            // 
            // radioButtonSave
            // 
            this.radioButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonSave.Location = new System.Drawing.Point(40, 140);
            this.radioButtonSave.Name = "radioButtonSave";
            this.radioButtonSave.Size = new System.Drawing.Size(670, 50);
            this.radioButtonSave.TabIndex = 8;
            this.radioButtonSave.Text = "Save to file";
            // 
            // radioButtonPrint
            // 
            this.radioButtonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonPrint.Checked = true;
            this.radioButtonPrint.Location = new System.Drawing.Point(40, 60);
            this.radioButtonPrint.Name = "radioButtonPrint";
            this.radioButtonPrint.Size = new System.Drawing.Size(670, 50);
            this.radioButtonPrint.TabIndex = 7;
            this.radioButtonPrint.Text = "Print";
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Print or Save Report";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonCancel);
            this.panel1.Controls.Add(this.pocketButtonContinue);
            this.panel1.Controls.Add(this.radioButtonSave);
            this.panel1.Controls.Add(this.radioButtonPrint);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // PrintOrSaveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "PrintOrSaveView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonCancel;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonContinue;
        private Dorvodor.PocketIQ.Controls.PocketRadioButton radioButtonSave;
        private Dorvodor.PocketIQ.Controls.PocketRadioButton radioButtonPrint;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private System.Windows.Forms.Panel panel1;
    }
}
