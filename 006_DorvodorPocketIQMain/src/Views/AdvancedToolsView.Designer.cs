namespace Dorvodor.PocketIQ.Main.Views
{
    partial class AdvancedToolsView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedToolsView));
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
            // AdvancedToolsView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "AdvancedToolsView";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;

        private Dorvodor.PocketIQ.Controls.PocketList pocketList1;

        private Dorvodor.PocketIQ.Controls.PocketListItem itemBusDiagnostics;
        private Dorvodor.PocketIQ.Controls.PocketListItem itemRecordData;
        private Dorvodor.PocketIQ.Controls.PocketListItem itemRemoteAccess;
        private Dorvodor.PocketIQ.Controls.PocketListItem itemScanVehicleLogging;
    }
}
