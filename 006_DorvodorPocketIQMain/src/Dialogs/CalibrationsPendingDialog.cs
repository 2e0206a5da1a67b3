/*
 * Shows a warning that parameter changes are not yet updated and records which of three buttons
 * the user pressed. A caller sets PendingCount, which rewrites the update button's caption with
 * that count, shows the form, then reads Result once it closes. Each button handler stores its
 * choice and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Views;

namespace Dorvodor.PocketIQ.Main.Dialogs
{
    public class CalibrationsPendingDialog : PocketDialog
    {
        private int pendingCount;
        /// <summary>
        /// Reset to Back in OnLoad, so closing the form without pressing Update or Discard reports
        /// Back.
        /// </summary>
        private CalibrationsPendingResult result;
        private System.ComponentModel.IContainer components;
        private Dorvodor.PocketIQ.Controls.PocketAlert pocketAlert1;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonUpdate;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonBack;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonDiscard;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private System.Windows.Forms.Panel panel1;

        public CalibrationsPendingDialog()
        {
            InitializeComponent();
        }
        
        public CalibrationsPendingResult Result
        {
            get { return result; }
        }

        public int PendingCount 
        {
            get { return pendingCount; }
            set
            {
                pendingCount = value;
                UpdateView();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Set on each load so that a choice left from an earlier showing of this instance is
            // cleared.
            result = CalibrationsPendingResult.Back;
            base.OnLoad(e);
        }

        private void UpdateView()
        {
            // The count is the first format argument of the Strings.UpdateAll resource text.
            pocketButtonUpdate.Text = string.Format(Strings.UpdateAll, pendingCount);
        }
        
        private void pocketButtonBack_Click(object sender, EventArgs e)
        {
            result = CalibrationsPendingResult.Back;
            Close();
        }
        
        private void pocketButtonDiscard_Click(object sender, EventArgs e)
        {
            result = CalibrationsPendingResult.Discard;
            Close();
        }

        private void pocketButtonUpdate_Click(object sender, EventArgs e)
        {
            result = CalibrationsPendingResult.UpdateAll;
            Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the header docked on top and a panel filling the rest, which holds the alert and
        /// the three buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.pocketAlert1 = new Dorvodor.PocketIQ.Controls.PocketAlert();
            this.pocketButtonUpdate = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonBack = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonDiscard = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketAlert1
            // 
            this.pocketAlert1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketAlert1.Location = new System.Drawing.Point(3, 6);
            this.pocketAlert1.Name = "pocketAlert1";
            this.pocketAlert1.Size = new System.Drawing.Size(714, 800);
            this.pocketAlert1.Text = "Parameters have not yet been updated. If you continue without updating, you will" +
    " lose your changes.";
            // 
            // pocketButtonUpdate
            // 
            this.pocketButtonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonUpdate.Location = new System.Drawing.Point(10, 820);
            this.pocketButtonUpdate.Name = "pocketButtonUpdate";
            this.pocketButtonUpdate.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonUpdate.TabIndex = 4;
            this.pocketButtonUpdate.Click += new System.EventHandler(this.pocketButtonUpdate_Click);
            // 
            // pocketButtonBack
            // 
            this.pocketButtonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonBack.Location = new System.Drawing.Point(365, 930);
            this.pocketButtonBack.Name = "pocketButtonBack";
            this.pocketButtonBack.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonBack.TabIndex = 6;
            this.pocketButtonBack.Text = "Back to Parameters";
            this.pocketButtonBack.Click += new System.EventHandler(this.pocketButtonBack_Click);
            // 
            // pocketButtonDiscard
            // 
            this.pocketButtonDiscard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pocketButtonDiscard.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonDiscard.Name = "pocketButtonDiscard";
            this.pocketButtonDiscard.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonDiscard.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Orange;
            this.pocketButtonDiscard.TabIndex = 7;
            this.pocketButtonDiscard.Text = "Discard Changes";
            this.pocketButtonDiscard.Click += new System.EventHandler(this.pocketButtonDiscard_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Parameters";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketAlert1);
            this.panel1.Controls.Add(this.pocketButtonUpdate);
            this.panel1.Controls.Add(this.pocketButtonBack);
            this.panel1.Controls.Add(this.pocketButtonDiscard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // CalibrationsPendingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(720, 1100);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CalibrationsPendingDialog";
            this.Text = "CalibrationsPendingDialog";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
