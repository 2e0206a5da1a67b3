using System;
using Dorvodor.CE.Drawing;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class MigrateToUrsView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrateToUrsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelMessage = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonRemindMeLater = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonCreateNewAccount = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Action Required";
            // 
            // pocketLabelMessage
            // 
            this.pocketLabelMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pocketLabelMessage.Location = new System.Drawing.Point(10, 66);
            this.pocketLabelMessage.Name = "pocketLabelMessage";
            this.pocketLabelMessage.Size = new System.Drawing.Size(700, 812);
            this.pocketLabelMessage.TabIndex = 0;
            this.pocketLabelMessage.Text = resources.GetString("pocketLabelMessage.Text");
            this.pocketLabelMessage.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.TopLeft;
            // 
            // pocketButtonRemindMeLater
            // 
            this.pocketButtonRemindMeLater.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pocketButtonRemindMeLater.Location = new System.Drawing.Point(10, 990);
            this.pocketButtonRemindMeLater.Name = "pocketButtonRemindMeLater";
            this.pocketButtonRemindMeLater.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonRemindMeLater.TabIndex = 2;
            this.pocketButtonRemindMeLater.Text = "Remind Me Later";
            this.pocketButtonRemindMeLater.Click += new System.EventHandler(this.pocketButtonRemindMeLater_Click);
            // 
            // pocketButtonCreateNewAccount
            // 
            this.pocketButtonCreateNewAccount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pocketButtonCreateNewAccount.Location = new System.Drawing.Point(10, 884);
            this.pocketButtonCreateNewAccount.Name = "pocketButtonCreateNewAccount";
            this.pocketButtonCreateNewAccount.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonCreateNewAccount.TabIndex = 1;
            this.pocketButtonCreateNewAccount.Text = "Create New Account";
            this.pocketButtonCreateNewAccount.Click += new System.EventHandler(this.pocketButtonCreateNewAccount_Click);
            // 
            // MigrateToUrsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonCreateNewAccount);
            this.Controls.Add(this.pocketButtonRemindMeLater);
            this.Controls.Add(this.pocketLabelMessage);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "MigrateToUrsView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.ResumeLayout(false);

        }

        #endregion

        private PocketLabel pocketLabelMessage;
        private PocketButton pocketButtonCreateNewAccount;
        private PocketButton pocketButtonRemindMeLater;
        private PocketHeader pocketHeader1;
    }
}
