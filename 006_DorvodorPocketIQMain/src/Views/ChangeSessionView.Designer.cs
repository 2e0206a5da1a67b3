using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ChangeSessionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeSessionView));
            this.pocketHeader1 = new PocketHeader();
            this.pocketList1 = new PocketList();
            this.pocketLabelInstructions = new PocketLabel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.pocketComboBoxModules = new PocketComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList1
            // 
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.ItemActivate += new EventHandler(this.pocketList1_ItemActivate);
            // 
            // pocketLabelInstructions
            // 
            resources.ApplyResources(this.pocketLabelInstructions, "pocketLabelInstructions");
            this.pocketLabelInstructions.BackColor = Color.White;
            this.pocketLabelInstructions.Name = "pocketLabelInstructions";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // pocketComboBoxModules
            // 
            resources.ApplyResources(this.pocketComboBoxModules, "pocketComboBoxModules");
            this.pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxModules.Name = "pocketComboBoxModules";
            this.pocketComboBoxModules.SelectionChangeCommitted += new EventHandler(this.pocketComboBoxModules_SelectionChangeCommitted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketComboBoxModules);
            this.panel1.Controls.Add(this.labelMessage);
            this.panel1.Controls.Add(this.pocketLabelInstructions);
            this.panel1.Controls.Add(this.pocketList1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ChangeSessionView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ChangeSessionView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PocketHeader pocketHeader1;
        private PocketList pocketList1;
        private PocketLabel pocketLabelInstructions;
        private System.Windows.Forms.Label labelMessage;
        private PocketComboBox pocketComboBoxModules;
        private System.Windows.Forms.Panel panel1;
    }
}
