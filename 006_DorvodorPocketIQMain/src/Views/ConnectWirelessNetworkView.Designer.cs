namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ConnectWirelessNetworkView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectWirelessNetworkView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelNetworkNameHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelSecurityHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelPassword = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelIPAddressHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelNetworkName = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelSecurity = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxPassword = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelIPAddress = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonConnectOrForget = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.pocketLabelConnectResult = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketPanel1 = new Dorvodor.PocketIQ.Controls.PocketPanel();
            this.linkLabelShowPassword = new System.Windows.Forms.LinkLabel();
            this.pocketLabel1 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelAuthentication = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketLabelNetworkNameHeader
            // 
            resources.ApplyResources(this.pocketLabelNetworkNameHeader, "pocketLabelNetworkNameHeader");
            this.pocketLabelNetworkNameHeader.Name = "pocketLabelNetworkNameHeader";
            // 
            // pocketLabelSecurityHeader
            // 
            resources.ApplyResources(this.pocketLabelSecurityHeader, "pocketLabelSecurityHeader");
            this.pocketLabelSecurityHeader.Name = "pocketLabelSecurityHeader";
            // 
            // pocketLabelPassword
            // 
            this.pocketLabelPassword.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pocketLabelPassword, "pocketLabelPassword");
            this.pocketLabelPassword.Name = "pocketLabelPassword";
            // 
            // pocketLabelIPAddressHeader
            // 
            resources.ApplyResources(this.pocketLabelIPAddressHeader, "pocketLabelIPAddressHeader");
            this.pocketLabelIPAddressHeader.Name = "pocketLabelIPAddressHeader";
            // 
            // pocketLabelNetworkName
            // 
            resources.ApplyResources(this.pocketLabelNetworkName, "pocketLabelNetworkName");
            this.pocketLabelNetworkName.Name = "pocketLabelNetworkName";
            // 
            // pocketLabelSecurity
            // 
            resources.ApplyResources(this.pocketLabelSecurity, "pocketLabelSecurity");
            this.pocketLabelSecurity.Name = "pocketLabelSecurity";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Click += new System.EventHandler(this.textBoxExPassword_Click);
            this.textBoxPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxExPassword_KeyUp);
            // 
            // pocketLabelIPAddress
            // 
            resources.ApplyResources(this.pocketLabelIPAddress, "pocketLabelIPAddress");
            this.pocketLabelIPAddress.Name = "pocketLabelIPAddress";
            // 
            // pocketButtonConnectOrForget
            // 
            resources.ApplyResources(this.pocketButtonConnectOrForget, "pocketButtonConnectOrForget");
            this.pocketButtonConnectOrForget.Name = "pocketButtonConnectOrForget";
            this.pocketButtonConnectOrForget.Click += new System.EventHandler(this.pocketButtonConnectOrForget_Click);
            // 
            // pocketLabelConnectResult
            // 
            resources.ApplyResources(this.pocketLabelConnectResult, "pocketLabelConnectResult");
            this.pocketLabelConnectResult.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelConnectResult.Name = "pocketLabelConnectResult";
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.linkLabelShowPassword);
            this.pocketPanel1.Controls.Add(this.pocketLabel1);
            this.pocketPanel1.Controls.Add(this.pocketLabelAuthentication);
            this.pocketPanel1.Controls.Add(this.pocketLabelNetworkNameHeader);
            this.pocketPanel1.Controls.Add(this.pocketLabelSecurityHeader);
            this.pocketPanel1.Controls.Add(this.pocketLabelPassword);
            this.pocketPanel1.Controls.Add(this.pocketLabelIPAddressHeader);
            this.pocketPanel1.Controls.Add(this.pocketLabelIPAddress);
            this.pocketPanel1.Controls.Add(this.pocketLabelNetworkName);
            this.pocketPanel1.Controls.Add(this.pocketLabelSecurity);
            this.pocketPanel1.Controls.Add(this.textBoxPassword);
            this.pocketPanel1.Controls.Add(this.pocketButtonConnectOrForget);
            this.pocketPanel1.Controls.Add(this.pocketLabelConnectResult);
            resources.ApplyResources(this.pocketPanel1, "pocketPanel1");
            this.pocketPanel1.Location = new System.Drawing.Point(0, 60);
            this.pocketPanel1.Name = "pocketPanel1";
            this.pocketPanel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // linkLabelShowPassword
            // 
            resources.ApplyResources(this.linkLabelShowPassword, "linkLabelShowPassword");
            this.linkLabelShowPassword.Name = "linkLabelShowPassword";
            this.linkLabelShowPassword.Click += new System.EventHandler(this.linkLabelShowPassword_Click);
            // 
            // pocketLabel1
            // 
            resources.ApplyResources(this.pocketLabel1, "pocketLabel1");
            this.pocketLabel1.Name = "pocketLabel1";
            // 
            // pocketLabelAuthentication
            // 
            resources.ApplyResources(this.pocketLabelAuthentication, "pocketLabelAuthentication");
            this.pocketLabelAuthentication.Name = "pocketLabelAuthentication";
            // 
            // ConnectWirelessNetworkView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketPanel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ConnectWirelessNetworkView";
            resources.ApplyResources(this, "$this");
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Controls.PocketHeader pocketHeader1;
        private Controls.PocketLabel pocketLabelNetworkNameHeader;
        private Controls.PocketLabel pocketLabelSecurityHeader;
        private Controls.PocketLabel pocketLabelPassword;
        private Controls.PocketLabel pocketLabelIPAddressHeader;
        private Controls.PocketLabel pocketLabelNetworkName;
        private Controls.PocketLabel pocketLabelSecurity;
        private Controls.PocketTextBox textBoxPassword;
        private Controls.PocketLabel pocketLabelIPAddress;
        private Controls.PocketButton pocketButtonConnectOrForget;
        private Controls.PocketKeyboard pocketKeyboard1;
        private Controls.PocketLabel pocketLabelConnectResult;
        private Controls.PocketPanel pocketPanel1;
        private Controls.PocketLabel pocketLabel1;
        private Controls.PocketLabel pocketLabelAuthentication;
        private System.Windows.Forms.LinkLabel linkLabelShowPassword;
    }

}
