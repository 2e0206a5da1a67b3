using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ActivateApplicationsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Controls.PocketHeader pocketHeader1;

        private Controls.PocketList pocketList;
        private Controls.PocketButton pocketButtonActivate;
        private System.Windows.Forms.Panel panel1;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateApplicationsView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketList = new Dorvodor.PocketIQ.Controls.PocketList();
            this.pocketButtonActivate = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList
            // 
            resources.ApplyResources(this.pocketList, "pocketList");
            this.pocketList.GridLines = true;
            this.pocketList.HideSelection = false;
            this.pocketList.Name = "pocketList";
            this.pocketList.SelectedIndexChanged += new System.EventHandler(this.pocketList_SelectedIndexChanged);
            // 
            // pocketButtonActivate
            // 
            resources.ApplyResources(this.pocketButtonActivate, "pocketButtonActivate");
            this.pocketButtonActivate.Name = "pocketButtonActivate";
            this.pocketButtonActivate.Click += new System.EventHandler(this.pocketButtonActivate_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonActivate);
            this.panel1.Controls.Add(this.pocketList);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ActivateApplicationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ActivateApplicationsView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
