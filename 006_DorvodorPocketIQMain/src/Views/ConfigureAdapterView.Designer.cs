namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ConfigureAdapterView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureAdapterView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.pocketPanel1 = new Dorvodor.PocketIQ.Controls.PocketPanel();
            this.radioButtonManual = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.radioButtonAuto = new Dorvodor.PocketIQ.Controls.PocketRadioButton();
            this.pocketLabelTitle = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketIpControlServer = new Dorvodor.PocketIQ.Controls.PocketIPAddressBox();
            this.pocketIpControlGateway = new Dorvodor.PocketIQ.Controls.PocketIPAddressBox();
            this.pocketIpControlMask = new Dorvodor.PocketIQ.Controls.PocketIPAddressBox();
            this.pocketLabelServer = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelGateway = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelMask = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonNext = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketIpControlAddress = new Dorvodor.PocketIQ.Controls.PocketIPAddressBox();
            this.pocketLabelIPAddress = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.radioButtonManual);
            this.pocketPanel1.Controls.Add(this.radioButtonAuto);
            this.pocketPanel1.Controls.Add(this.pocketLabelTitle);
            this.pocketPanel1.Controls.Add(this.pocketIpControlServer);
            this.pocketPanel1.Controls.Add(this.pocketIpControlGateway);
            this.pocketPanel1.Controls.Add(this.pocketIpControlMask);
            this.pocketPanel1.Controls.Add(this.pocketLabelServer);
            this.pocketPanel1.Controls.Add(this.pocketLabelGateway);
            this.pocketPanel1.Controls.Add(this.pocketLabelMask);
            this.pocketPanel1.Controls.Add(this.pocketButtonNext);
            this.pocketPanel1.Controls.Add(this.pocketIpControlAddress);
            this.pocketPanel1.Controls.Add(this.pocketLabelIPAddress);
            resources.ApplyResources(this.pocketPanel1, "pocketPanel1");
            this.pocketPanel1.Location = new System.Drawing.Point(0, 60);
            this.pocketPanel1.Name = "pocketPanel1";
            this.pocketPanel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // radioButtonManual
            // 
            resources.ApplyResources(this.radioButtonManual, "radioButtonManual");
            ((System.Windows.Forms.Control)(this.radioButtonManual)).BackColor = System.Drawing.Color.White;
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonAuto
            // 
            resources.ApplyResources(this.radioButtonAuto, "radioButtonAuto");
            ((System.Windows.Forms.Control)(this.radioButtonAuto)).BackColor = System.Drawing.Color.White;
            this.radioButtonAuto.Checked = true;
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pocketLabelTitle
            // 
            resources.ApplyResources(this.pocketLabelTitle, "pocketLabelTitle");
            ((System.Windows.Forms.Control)(this.pocketLabelTitle)).BackColor = System.Drawing.Color.White;
            this.pocketLabelTitle.Name = "pocketLabelTitle";
            // 
            // pocketIpControlServer
            // 
            resources.ApplyResources(this.pocketIpControlServer, "pocketIpControlServer");
            this.pocketIpControlServer.Name = "pocketIpControlServer";
            this.pocketIpControlServer.Click += new System.EventHandler(this.pocketIpControl_Click);
            this.pocketIpControlServer.FieldChanged += new Dorvodor.PocketIQ.Controls.FieldChangedEventHandler(this.pocketIpControl_FieldChanged);
            this.pocketIpControlServer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketIpControl_KeyUp);
            // 
            // pocketIpControlGateway
            // 
            resources.ApplyResources(this.pocketIpControlGateway, "pocketIpControlGateway");
            this.pocketIpControlGateway.Name = "pocketIpControlGateway";
            this.pocketIpControlGateway.Click += new System.EventHandler(this.pocketIpControl_Click);
            this.pocketIpControlGateway.FieldChanged += new Dorvodor.PocketIQ.Controls.FieldChangedEventHandler(this.pocketIpControl_FieldChanged);
            this.pocketIpControlGateway.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketIpControl_KeyUp);
            // 
            // pocketIpControlMask
            // 
            resources.ApplyResources(this.pocketIpControlMask, "pocketIpControlMask");
            this.pocketIpControlMask.Name = "pocketIpControlMask";
            this.pocketIpControlMask.Click += new System.EventHandler(this.pocketIpControl_Click);
            this.pocketIpControlMask.FieldChanged += new Dorvodor.PocketIQ.Controls.FieldChangedEventHandler(this.pocketIpControl_FieldChanged);
            this.pocketIpControlMask.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketIpControl_KeyUp);
            // 
            // pocketLabelServer
            // 
            ((System.Windows.Forms.Control)(this.pocketLabelServer)).BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pocketLabelServer, "pocketLabelServer");
            this.pocketLabelServer.Name = "pocketLabelServer";
            // 
            // pocketLabelGateway
            // 
            ((System.Windows.Forms.Control)(this.pocketLabelGateway)).BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pocketLabelGateway, "pocketLabelGateway");
            this.pocketLabelGateway.Name = "pocketLabelGateway";
            // 
            // pocketLabelMask
            // 
            ((System.Windows.Forms.Control)(this.pocketLabelMask)).BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pocketLabelMask, "pocketLabelMask");
            this.pocketLabelMask.Name = "pocketLabelMask";
            // 
            // pocketButtonNext
            // 
            resources.ApplyResources(this.pocketButtonNext, "pocketButtonNext");
            this.pocketButtonNext.Name = "pocketButtonNext";
            this.pocketButtonNext.Click += new System.EventHandler(this.pocketButtonNext_Click);
            // 
            // pocketIpControlAddress
            // 
            resources.ApplyResources(this.pocketIpControlAddress, "pocketIpControlAddress");
            this.pocketIpControlAddress.Name = "pocketIpControlAddress";
            this.pocketIpControlAddress.Click += new System.EventHandler(this.pocketIpControl_Click);
            this.pocketIpControlAddress.FieldChanged += new Dorvodor.PocketIQ.Controls.FieldChangedEventHandler(this.pocketIpControl_FieldChanged);
            this.pocketIpControlAddress.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketIpControl_KeyUp);
            // 
            // pocketLabelIPAddress
            // 
            ((System.Windows.Forms.Control)(this.pocketLabelIPAddress)).BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pocketLabelIPAddress, "pocketLabelIPAddress");
            this.pocketLabelIPAddress.Name = "pocketLabelIPAddress";
            // 
            // ConfigureAdapterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketPanel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ConfigureAdapterView";
            resources.ApplyResources(this, "$this");
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Dorvodor.PocketIQ.Controls.PocketKeyboard pocketKeyboard1;
        private Dorvodor.PocketIQ.Controls.PocketPanel pocketPanel1;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonNext;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelIPAddress;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelMask;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelServer;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelGateway;
        private Dorvodor.PocketIQ.Controls.PocketIPAddressBox pocketIpControlAddress;
        private Dorvodor.PocketIQ.Controls.PocketIPAddressBox pocketIpControlGateway;
        private Dorvodor.PocketIQ.Controls.PocketIPAddressBox pocketIpControlMask;
        private Dorvodor.PocketIQ.Controls.PocketIPAddressBox pocketIpControlServer;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelTitle;
        private Dorvodor.PocketIQ.Controls.PocketRadioButton radioButtonAuto;
        private Dorvodor.PocketIQ.Controls.PocketRadioButton radioButtonManual;
    }
}
