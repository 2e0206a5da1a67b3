namespace Dorvodor.PocketIQ.Main.Views
{
  partial class TimeZoneView
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TimeZoneView ) );
      this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
      this.buttonSave = new Dorvodor.PocketIQ.Controls.PocketButton();
      this.checkBoxAutoDaylightSavingsTime = new Dorvodor.PocketIQ.Controls.PocketCheckBox();
      this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pocketHeader1
      // 
      resources.ApplyResources( this.pocketHeader1, "pocketHeader1" );
      this.pocketHeader1.Name = "pocketHeader1";
      // 
      // buttonSave
      // 
      resources.ApplyResources( this.buttonSave, "buttonSave" );
      this.buttonSave.Name = "buttonSave";
      this.buttonSave.Click += new System.EventHandler( this.buttonSave_Click );
      // 
      // checkBoxAutoDaylightSavingsTime
      // 
      resources.ApplyResources( this.checkBoxAutoDaylightSavingsTime, "checkBoxAutoDaylightSavingsTime" );
      this.checkBoxAutoDaylightSavingsTime.Name = "checkBoxAutoDaylightSavingsTime";
      // 
      // pocketList1
      // 
      resources.ApplyResources( this.pocketList1, "pocketList1" );
      this.pocketList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pocketList1.HideSelection = false;
      this.pocketList1.Name = "pocketList1";
      this.pocketList1.ItemActivate += new System.EventHandler( this.pocketList1_ItemActivate );
      // 
      // panel1
      // 
      this.panel1.Controls.Add( this.buttonSave );
      this.panel1.Controls.Add( this.checkBoxAutoDaylightSavingsTime );
      this.panel1.Controls.Add( this.pocketList1 );
      resources.ApplyResources( this.panel1, "panel1" );
      this.panel1.Name = "panel1";
      // 
      // TimeZoneView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add( this.panel1 );
      this.Controls.Add( this.pocketHeader1 );
      this.Name = "TimeZoneView";
      resources.ApplyResources( this, "$this" );
      this.panel1.ResumeLayout( false );
      this.ResumeLayout( false );
    }

    #endregion

    private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
    private Dorvodor.PocketIQ.Controls.PocketList pocketList1;
    private Dorvodor.PocketIQ.Controls.PocketCheckBox checkBoxAutoDaylightSavingsTime;
    private Dorvodor.PocketIQ.Controls.PocketButton buttonSave;
    private System.Windows.Forms.Panel panel1;
  }
}
