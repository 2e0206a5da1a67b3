using Dorvodor.PocketIQ.Controls;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    partial class ConfigureProxyView
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketKeyboard pocketKeyboard1;
        private PocketPanel pocketPanel1;
        private PocketButton pocketButtonOk;
        private PocketLabel pocketLabelServer;
        private PocketLabel pocketLabelPort;
        private PocketLabel pocketLabelPassword;
        private PocketLabel pocketLabelUsername;
        private PocketTextBox textBoxExServer;
        private PocketTextBox textBoxExUsername;
        private PocketTextBox textBoxExPort;
        private PocketTextBox textBoxExPassword;
        private PocketRadioButton radioButtonBypass;
        private PocketRadioButton radioButtonManual;
        private PocketCheckBox checkBoxAuthentication;
        private PocketTextBox textBoxExDomain;
        private PocketLabel pocketLabelDomain;

        #endregion

        #region Private Static Fields

        private static readonly System.Drawing.Font DefaultLabelFont = PocketIq2Style.DefaultFont;
        private static readonly System.Drawing.Font ErrorLabelFont = new System.Drawing.Font(
            PocketIq2Style.DefaultFont.Name,
            PocketIq2Style.DefaultFont.Size,
            System.Drawing.FontStyle.Bold);

        #endregion

        #region Dispose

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

        #endregion

        #region Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureProxyView));
            this.pocketHeader1 = new PocketHeader();
            this.pocketKeyboard1 = new PocketKeyboard();
            this.pocketPanel1 = new PocketPanel();
            this.textBoxExDomain = new PocketTextBox();
            this.pocketLabelDomain = new PocketLabel();
            this.radioButtonManual = new PocketRadioButton();
            this.radioButtonBypass = new PocketRadioButton();
            this.textBoxExPassword = new PocketTextBox();
            this.textBoxExUsername = new PocketTextBox();
            this.textBoxExPort = new PocketTextBox();
            this.pocketLabelPassword = new PocketLabel();
            this.pocketLabelUsername = new PocketLabel();
            this.pocketLabelPort = new PocketLabel();
            this.pocketButtonOk = new PocketButton();
            this.textBoxExServer = new PocketTextBox();
            this.pocketLabelServer = new PocketLabel();
            this.checkBoxAuthentication = new PocketCheckBox();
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
            this.pocketPanel1.Controls.Add(this.textBoxExDomain);
            this.pocketPanel1.Controls.Add(this.pocketLabelDomain);
            this.pocketPanel1.Controls.Add(this.radioButtonManual);
            this.pocketPanel1.Controls.Add(this.radioButtonBypass);
            this.pocketPanel1.Controls.Add(this.textBoxExPassword);
            this.pocketPanel1.Controls.Add(this.textBoxExUsername);
            this.pocketPanel1.Controls.Add(this.textBoxExPort);
            this.pocketPanel1.Controls.Add(this.pocketLabelPassword);
            this.pocketPanel1.Controls.Add(this.pocketLabelUsername);
            this.pocketPanel1.Controls.Add(this.pocketLabelPort);
            this.pocketPanel1.Controls.Add(this.pocketButtonOk);
            this.pocketPanel1.Controls.Add(this.textBoxExServer);
            this.pocketPanel1.Controls.Add(this.pocketLabelServer);
            this.pocketPanel1.Controls.Add(this.checkBoxAuthentication);
            resources.ApplyResources(this.pocketPanel1, "pocketPanel1");
            this.pocketPanel1.Location = new System.Drawing.Point(0, 60);
            this.pocketPanel1.Name = "pocketPanel1";
            this.pocketPanel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // textBoxExDomain
            // 
            this.textBoxExDomain.AcceptsReturn = true;
            resources.ApplyResources(this.textBoxExDomain, "textBoxExDomain");
            this.textBoxExDomain.Name = "textBoxExDomain";
            this.textBoxExDomain.Click += new System.EventHandler(this.textBoxEx_Click);
            this.textBoxExDomain.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelDomain
            // 
            resources.ApplyResources(this.pocketLabelDomain, "pocketLabelDomain");
            this.pocketLabelDomain.Name = "pocketLabelDomain";
            // 
            // radioButtonManual
            // 
            resources.ApplyResources(this.radioButtonManual, "radioButtonManual");
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonBypass
            // 
            resources.ApplyResources(this.radioButtonBypass, "radioButtonBypass");
            this.radioButtonBypass.Checked = true;
            this.radioButtonBypass.Name = "radioButtonBypass";
            this.radioButtonBypass.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // textBoxExPassword
            // 
            resources.ApplyResources(this.textBoxExPassword, "textBoxExPassword");
            this.textBoxExPassword.Name = "textBoxExPassword";
            this.textBoxExPassword.Click += new System.EventHandler(this.textBoxEx_Click);
            this.textBoxExPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // textBoxExUsername
            // 
            resources.ApplyResources(this.textBoxExUsername, "textBoxExUsername");
            this.textBoxExUsername.Name = "textBoxExUsername";
            this.textBoxExUsername.Click += new System.EventHandler(this.textBoxEx_Click);
            this.textBoxExUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // textBoxExPort
            // 
            resources.ApplyResources(this.textBoxExPort, "textBoxExPort");
            this.textBoxExPort.Name = "textBoxExPort";
            this.textBoxExPort.Click += new System.EventHandler(this.textBoxEx_Click);
            this.textBoxExPort.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxEx_KeyUp);
            this.textBoxExPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxExPort_KeyPress);
            // 
            // pocketLabelPassword
            // 
            resources.ApplyResources(this.pocketLabelPassword, "pocketLabelPassword");
            this.pocketLabelPassword.Name = "pocketLabelPassword";
            // 
            // pocketLabelUsername
            // 
            resources.ApplyResources(this.pocketLabelUsername, "pocketLabelUsername");
            this.pocketLabelUsername.Name = "pocketLabelUsername";
            // 
            // pocketLabelPort
            // 
            resources.ApplyResources(this.pocketLabelPort, "pocketLabelPort");
            this.pocketLabelPort.Name = "pocketLabelPort";
            // 
            // pocketButtonOk
            // 
            resources.ApplyResources(this.pocketButtonOk, "pocketButtonOk");
            this.pocketButtonOk.Name = "pocketButtonOk";
            this.pocketButtonOk.Click += new System.EventHandler(this.pocketButtonOk_Click);
            // 
            // textBoxExServer
            // 
            resources.ApplyResources(this.textBoxExServer, "textBoxExServer");
            this.textBoxExServer.Name = "textBoxExServer";
            this.textBoxExServer.Click += new System.EventHandler(this.textBoxEx_Click);
            this.textBoxExServer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelServer
            // 
            resources.ApplyResources(this.pocketLabelServer, "pocketLabelServer");
            this.pocketLabelServer.Name = "pocketLabelServer";
            // 
            // checkBoxAuthentication
            // 
            resources.ApplyResources(this.checkBoxAuthentication, "checkBoxAuthentication");
            this.checkBoxAuthentication.Name = "checkBoxAuthentication";
            this.checkBoxAuthentication.CheckStateChanged += new System.EventHandler(this.checkBoxAuthentication_CheckStateChanged);
            // 
            // ConfigureProxyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketPanel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ConfigureProxyView";
            resources.ApplyResources(this, "$this");
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
