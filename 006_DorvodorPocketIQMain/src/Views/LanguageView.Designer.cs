using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class LanguageView
    {
        /* Required designer variable. */
        private System.ComponentModel.IContainer components = null;

        private Controls.PocketHeader pocketHeader1;
        private Controls.PocketList pocketList1;

        #region Component Designer generated code

        /* Clean up any resources being used. */
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /* Required method for Designer support - do not modify
         * the contents of this method with the code editor. */
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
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
            this.pocketList1.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.ItemActivate += new System.EventHandler(this.pocketList1_ItemActivate);
            // 
            // LanguageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "LanguageView";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
