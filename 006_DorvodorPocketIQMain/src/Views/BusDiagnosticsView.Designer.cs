namespace Dorvodor.PocketIQ.Main.Views
{
	partial class BusDiagnosticsView
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BusDiagnosticsView));
			this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
			this.pocketListColumnHeaderModules = new Dorvodor.PocketIQ.Controls.PocketListColumnHeader();
			this.pocketListColumnHeaderMessageRate = new Dorvodor.PocketIQ.Controls.PocketListColumnHeader();
			this.pocketListMessagesReceived = new Dorvodor.PocketIQ.Controls.PocketList();
			this.pocketListColumnHeaderMessages = new Dorvodor.PocketIQ.Controls.PocketListColumnHeader();
			this.pocketListModules = new Dorvodor.PocketIQ.Controls.PocketList();
			this.pocketComboBoxProtocols = new Dorvodor.PocketIQ.Controls.PocketComboBox();
			this.pocketButtonStartStop = new Dorvodor.PocketIQ.Controls.PocketButton();
			this.pocketLabelProtocol = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pocketLabelCableIdValue = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelCableId = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelBaudRateValue = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.pocketLabelBaudRate = new Dorvodor.PocketIQ.Controls.PocketLabel();
			this.indicatorLampBusStatus = new IndicatorLampControl();
			this.timerUpdateMessages = new System.Windows.Forms.Timer();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pocketHeader1
			// 
			resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
			this.pocketHeader1.Name = "pocketHeader1";
			// 
			// pocketListColumnHeaderModules
			// 
			this.pocketListColumnHeaderModules.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Regular);
			this.pocketListColumnHeaderModules.Spring = true;
			this.pocketListColumnHeaderModules.Text = "Modules Detected";
			// 
			// pocketListColumnHeaderMessageRate
			// 
			this.pocketListColumnHeaderMessageRate.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Regular);
			this.pocketListColumnHeaderMessageRate.Text = "Msg/s";
			this.pocketListColumnHeaderMessageRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.pocketListColumnHeaderMessageRate.Width = 120;
			// 
			// pocketListMessagesReceived
			// 
			resources.ApplyResources(this.pocketListMessagesReceived, "pocketListMessagesReceived");
			this.pocketListMessagesReceived.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pocketListMessagesReceived.Columns.AddRange(new Dorvodor.PocketIQ.Controls.PocketListColumnHeader[] {
				this.pocketListColumnHeaderMessages});
			this.pocketListMessagesReceived.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.pocketListMessagesReceived.Name = "pocketListMessagesReceived";
			this.pocketListMessagesReceived.TabStop = false;
			// 
			// pocketListColumnHeaderMessages
			// 
			this.pocketListColumnHeaderMessages.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Regular);
			this.pocketListColumnHeaderMessages.Spring = true;
			this.pocketListColumnHeaderMessages.Text = "Bus Messages:";
			// 
			// pocketListModules
			// 
			resources.ApplyResources(this.pocketListModules, "pocketListModules");
			this.pocketListModules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pocketListModules.Columns.AddRange(new Dorvodor.PocketIQ.Controls.PocketListColumnHeader[] {
				this.pocketListColumnHeaderModules,
				this.pocketListColumnHeaderMessageRate});
			this.pocketListModules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.pocketListModules.Name = "pocketListModules";
			this.pocketListModules.TabStop = false;
			// 
			// pocketComboBoxProtocols
			// 
			resources.ApplyResources(this.pocketComboBoxProtocols, "pocketComboBoxProtocols");
			this.pocketComboBoxProtocols.Name = "pocketComboBoxProtocols";
			this.pocketComboBoxProtocols.SelectedIndexChanged += new System.EventHandler(this.pocketComboBoxProtocols_SelectedIndexChanged);
			// 
			// pocketButtonStartStop
			// 
			resources.ApplyResources(this.pocketButtonStartStop, "pocketButtonStartStop");
			this.pocketButtonStartStop.Name = "pocketButtonStartStop";
			this.pocketButtonStartStop.Click += new System.EventHandler(this.PocketButtonStartStop_Click);
			// 
			// pocketLabelProtocol
			// 
			resources.ApplyResources(this.pocketLabelProtocol, "pocketLabelProtocol");
			this.pocketLabelProtocol.Name = "pocketLabelProtocol";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pocketLabelCableIdValue);
			this.panel1.Controls.Add(this.pocketLabelCableId);
			this.panel1.Controls.Add(this.pocketLabelBaudRateValue);
			this.panel1.Controls.Add(this.pocketLabelBaudRate);
			this.panel1.Controls.Add(this.pocketListModules);
			this.panel1.Controls.Add(this.pocketListMessagesReceived);
			this.panel1.Controls.Add(this.indicatorLampBusStatus);
			this.panel1.Controls.Add(this.pocketLabelProtocol);
			this.panel1.Controls.Add(this.pocketButtonStartStop);
			this.panel1.Controls.Add(this.pocketComboBoxProtocols);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// pocketLabelCableIdValue
			// 
			resources.ApplyResources(this.pocketLabelCableIdValue, "pocketLabelCableIdValue");
			this.pocketLabelCableIdValue.Name = "pocketLabelCableIdValue";
			// 
			// pocketLabelCableId
			// 
			resources.ApplyResources(this.pocketLabelCableId, "pocketLabelCableId");
			this.pocketLabelCableId.Name = "pocketLabelCableId";
			// 
			// pocketLabelBaudRateValue
			// 
			resources.ApplyResources(this.pocketLabelBaudRateValue, "pocketLabelBaudRateValue");
			this.pocketLabelBaudRateValue.Name = "pocketLabelBaudRateValue";
			// 
			// pocketLabelBaudRate
			// 
			resources.ApplyResources(this.pocketLabelBaudRate, "pocketLabelBaudRate");
			this.pocketLabelBaudRate.Name = "pocketLabelBaudRate";
			// 
			// indicatorLampBusStatus
			// 
			resources.ApplyResources(this.indicatorLampBusStatus, "indicatorLampBusStatus");
			this.indicatorLampBusStatus.Name = "indicatorLampBusStatus";
			this.indicatorLampBusStatus.TabStop = false;
			// 
			// timerUpdateMessages
			// 
			this.timerUpdateMessages.Tick += new System.EventHandler(this.timerUpdateMessages_Tick);
			// 
			// BusDiagnosticsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pocketHeader1);
			this.Name = "BusDiagnosticsView";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
		private Dorvodor.PocketIQ.Controls.PocketListColumnHeader pocketListColumnHeaderModules;
		private Dorvodor.PocketIQ.Controls.PocketListColumnHeader pocketListColumnHeaderMessageRate;
		private Dorvodor.PocketIQ.Controls.PocketList pocketListMessagesReceived;
		private Dorvodor.PocketIQ.Controls.PocketList pocketListModules;
		private Dorvodor.PocketIQ.Controls.PocketComboBox pocketComboBoxProtocols;
		private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonStartStop;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelProtocol;
		private IndicatorLampControl indicatorLampBusStatus;
		private Dorvodor.PocketIQ.Controls.PocketListColumnHeader pocketListColumnHeaderMessages;
		private System.Windows.Forms.Panel panel1;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelBaudRate;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCableIdValue;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCableId;
		private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelBaudRateValue;
		private System.Windows.Forms.Timer timerUpdateMessages;
	}
}
