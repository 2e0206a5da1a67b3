/*
 * Turns touch and Enter-key input on two text boxes, a link and a button into the Login and
 * ForgotPassword events. An on-screen keyboard is attached to whichever box is tapped and moves
 * from the username box to the password box on Enter. The keyboard is hidden before either event
 * is raised and when the view is deactivated. The properties read and write the control texts
 * directly, and registration only changes whether the username box can be edited.
 */
using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Collects a username and password and raises Login from the button or the Enter key in the
    /// password box. On a registered device the username is the owner's and cannot be changed.
    /// </summary>
    public class LoginView : PocketView, ILoginView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelUsername;
        private PocketTextBox pocketTextBoxUsername;
        private PocketLabel pocketLabelPassword;
        private PocketTextBox pocketTextBoxPassword;
        private PocketLabel pocketLabelError;
        private System.Windows.Forms.LinkLabel linkLabelForgotPassword;
        private PocketButton pocketButtonLogin;
        private PocketKeyboard pocketKeyboard1;
        /// <summary>
        /// Backing field for DeviceIsRegistered, whose setter keeps it equal to the username box's
        /// ReadOnly flag.
        /// </summary>
        private bool deviceIsRegistered;

        public LoginView()
        {
            InitializeComponent();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // The keyboard does not stay shown once this view is left.
            pocketKeyboard1.Hide();
        }

        #region Event Handlers

        private void pocketButtonLogin_Click(object sender, EventArgs e)
        {
            // Hiding the keyboard first means it is not left on screen while the Login handlers
            // run.
            pocketKeyboard1.Hide();
            OnLogin();
        }

        private void linkLabelForgotPassword_Click(object sender, EventArgs e)
        {
            pocketKeyboard1.Hide();
            if (ForgotPassword != null)
            {
                ForgotPassword(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Both text boxes are wired to this handler in InitializeComponent, so the sender tells
        /// which box gets the keyboard.
        /// </summary>
        private void pocketTextBox_Click(object sender, EventArgs e)
        {
            // Attaches the on-screen keyboard to whichever box raised the click.
            pocketKeyboard1.Show((Control)sender);
        }

        /// <summary>
        /// Enter in the username box moves focus and the keyboard to the password box rather than
        /// logging in.
        /// </summary>
        private void pocketTextBoxUsername_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pocketTextBoxPassword.Focus();
                pocketKeyboard1.Show(pocketTextBoxPassword);
            }
        }

        /// <summary>
        /// Enter here has the same effect as tapping the Login button.
        /// </summary>
        private void pocketTextBoxPassword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pocketKeyboard1.Hide();
                OnLogin();
            }
        }

        /// <summary>
        /// Shared by the button and the Enter key, so both raise Login the same way. Nothing is
        /// raised when there are no subscribers.
        /// </summary>
        private void OnLogin()
        {
            if (Login != null)
            {
                Login(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ILoginView Members

        public event EventHandler ForgotPassword;

        public event EventHandler Login;

        public bool DeviceIsRegistered
        {
            get { return deviceIsRegistered; }
            set
            {
                deviceIsRegistered = value;
                // ReadOnly only blocks typing, so a name assigned through Username is still shown
                // on a registered device.
                pocketTextBoxUsername.ReadOnly = value;
            }
        }

        public string Username
        {
            get { return pocketTextBoxUsername.Text; }
            set { pocketTextBoxUsername.Text = value; }
        }

        public string Password
        {
            get { return pocketTextBoxPassword.Text; }
            set { pocketTextBoxPassword.Text = value; }
        }

        public string ErrorMessage
        {
            get { return pocketLabelError.Text; }
            set { pocketLabelError.Text = value; }
        }

        #endregion

        #region Component Initialization

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Click and KeyUp subscriptions made here are the only link between the controls and
        /// the handlers above, and the password box masks its input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelUsername = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketTextBoxUsername = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelPassword = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketTextBoxPassword = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelError = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.linkLabelForgotPassword = new System.Windows.Forms.LinkLabel();
            this.pocketButtonLogin = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelUsername);
            this.panel1.Controls.Add(this.pocketTextBoxUsername);
            this.panel1.Controls.Add(this.pocketLabelPassword);
            this.panel1.Controls.Add(this.pocketTextBoxPassword);
            this.panel1.Controls.Add(this.pocketLabelError);
            this.panel1.Controls.Add(this.linkLabelForgotPassword);
            this.panel1.Controls.Add(this.pocketButtonLogin);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketLabelUsername
            // 
            this.pocketLabelUsername.Location = new System.Drawing.Point(40, 40);
            this.pocketLabelUsername.Name = "pocketLabelUsername";
            this.pocketLabelUsername.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelUsername.Text = "Username";
            // 
            // pocketTextBoxUsername
            // 
            this.pocketTextBoxUsername.Location = new System.Drawing.Point(40, 90);
            this.pocketTextBoxUsername.Name = "pocketTextBoxUsername";
            this.pocketTextBoxUsername.Size = new System.Drawing.Size(640, 45);
            this.pocketTextBoxUsername.TabIndex = 0;
            this.pocketTextBoxUsername.Click += new System.EventHandler(this.pocketTextBox_Click);
            this.pocketTextBoxUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketTextBoxUsername_KeyUp);
            // 
            // pocketLabelPassword
            // 
            this.pocketLabelPassword.Location = new System.Drawing.Point(40, 160);
            this.pocketLabelPassword.Name = "pocketLabelPassword";
            this.pocketLabelPassword.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelPassword.Text = "Password";
            // 
            // pocketTextBoxPassword
            // 
            this.pocketTextBoxPassword.Location = new System.Drawing.Point(40, 210);
            this.pocketTextBoxPassword.Name = "pocketTextBoxPassword";
            this.pocketTextBoxPassword.PasswordChar = '*';
            this.pocketTextBoxPassword.Size = new System.Drawing.Size(640, 45);
            this.pocketTextBoxPassword.TabIndex = 1;
            this.pocketTextBoxPassword.Click += new System.EventHandler(this.pocketTextBox_Click);
            this.pocketTextBoxPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketTextBoxPassword_KeyUp);
            // 
            // pocketLabelError
            // 
            this.pocketLabelError.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelError.Location = new System.Drawing.Point(40, 280);
            this.pocketLabelError.Name = "pocketLabelError";
            this.pocketLabelError.Size = new System.Drawing.Size(640, 120);
            // 
            // linkLabelForgotPassword
            // 
            this.linkLabelForgotPassword.Location = new System.Drawing.Point(40, 420);
            this.linkLabelForgotPassword.Name = "linkLabelForgotPassword";
            this.linkLabelForgotPassword.Size = new System.Drawing.Size(640, 45);
            this.linkLabelForgotPassword.TabIndex = 2;
            this.linkLabelForgotPassword.Text = "Forgot your password?";
            this.linkLabelForgotPassword.Click += new System.EventHandler(this.linkLabelForgotPassword_Click);
            // 
            // pocketButtonLogin
            // 
            this.pocketButtonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonLogin.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonLogin.Name = "pocketButtonLogin";
            this.pocketButtonLogin.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonLogin.TabIndex = 3;
            this.pocketButtonLogin.Text = "Login";
            this.pocketButtonLogin.Click += new System.EventHandler(this.pocketButtonLogin_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Login";
            // 
            // LoginView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "LoginView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
