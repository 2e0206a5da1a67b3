/*
 * Shows a screen where the user types a username, and raises ResetPassword when they ask for a
 * reset; the reset itself is left to whoever subscribes. The button starts disabled, and
 * TextChanged enables it only while the text box holds text. Tapping the text box opens the
 * on-screen keyboard, and pressing Enter hides it and raises the same event as the button.
 * Username reads and writes the text box directly, so a handler of ResetPassword can read the
 * entered name from the sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class ForgotPasswordView : Dorvodor.PocketIQ.Controls.PocketView,
        IForgotPasswordView
    {
        private System.Windows.Forms.Panel panel1;
        private Dorvodor.PocketIQ.Controls.PocketTextBox pocketTextBoxUsername;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelInstructions;
        private Dorvodor.PocketIQ.Controls.PocketButton pocketButtonResetPassword;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Dorvodor.PocketIQ.Controls.PocketKeyboard pocketKeyboard1;
        private System.ComponentModel.IContainer components;

        public ForgotPasswordView()
        {
            this.InitializeComponent();
        }

        private EventHandler resetPassword;

        /// <summary>
        /// Raises ResetPassword with this view as sender; when nobody has subscribed, the click
        /// does nothing.
        /// </summary>
        private void pocketButtonResetPassword_Click(object sender, EventArgs e)
        {
            if (this.resetPassword != null)
            {
                this.resetPassword(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Add and remove take a lock on this instance through MethodImplOptions.Synchronized, so
        /// subscriptions from different threads do not overwrite each other.
        /// </summary>
        public event EventHandler ResetPassword
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.resetPassword += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.resetPassword -= value;
            }
        }

        public string Username
        {
            get
            {
                return this.pocketTextBoxUsername.Text;
            }
            set
            {
                this.pocketTextBoxUsername.Text = value;
            }
        }

        /// <summary>
        /// Anchors the keyboard to the tapped control, which here is always the username text box.
        /// </summary>
        private void pocketTextBoxUsername_Click(object sender, EventArgs e)
        {
            this.pocketKeyboard1.Show((Control)sender);
        }

        /// <summary>
        /// Enter raises ResetPassword without looking at the button's Enabled state, so it also
        /// fires while the box is empty.
        /// </summary>
        private void pocketTextBoxUsername_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.pocketKeyboard1.Hide();
                if (this.resetPassword != null)
                {
                    this.resetPassword(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Any text at all, even a single space, enables the button, and clearing the box disables
        /// it again.
        /// </summary>
        private void pocketTextBoxUsername_TextChanged(object sender, EventArgs e)
        {
            this.pocketButtonResetPassword.Enabled = !string.IsNullOrEmpty(
                this.pocketTextBoxUsername.Text);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header is docked at the top and the panel fills the rest, holding the label, the
        /// text box and the initially disabled button; layout stays suspended while the children
        /// are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketTextBoxUsername = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelInstructions = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonResetPassword = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketTextBoxUsername);
            this.panel1.Controls.Add(this.pocketLabelInstructions);
            this.panel1.Controls.Add(this.pocketButtonResetPassword);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketTextBoxUsername
            // 
            this.pocketTextBoxUsername.Location = new System.Drawing.Point(40, 387);
            this.pocketTextBoxUsername.Name = "pocketTextBoxUsername";
            this.pocketTextBoxUsername.Size = new System.Drawing.Size(652, 45);
            this.pocketTextBoxUsername.TabIndex = 1;
            this.pocketTextBoxUsername.TextChanged += new System.EventHandler(this.pocketTextBoxUsername_TextChanged);
            this.pocketTextBoxUsername.Click += new System.EventHandler(this.pocketTextBoxUsername_Click);
            this.pocketTextBoxUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketTextBoxUsername_KeyUp);
            // 
            // pocketLabelInstructions
            // 
            this.pocketLabelInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelInstructions.Location = new System.Drawing.Point(40, 40);
            this.pocketLabelInstructions.Name = "pocketLabelInstructions";
            this.pocketLabelInstructions.Size = new System.Drawing.Size(652, 341);
            this.pocketLabelInstructions.TabIndex = 0;
            this.pocketLabelInstructions.Text = "If you have forgotten your password, enter the username of your account into the" +
                " field below.\r\n\r\nA temporary password will be sent to the email address associa" +
                "ted with your account.";
            // 
            // pocketButtonResetPassword
            // 
            this.pocketButtonResetPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonResetPassword.Enabled = false;
            this.pocketButtonResetPassword.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonResetPassword.Name = "pocketButtonResetPassword";
            this.pocketButtonResetPassword.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonResetPassword.TabIndex = 6;
            this.pocketButtonResetPassword.Text = "Reset Password";
            this.pocketButtonResetPassword.Click += new System.EventHandler(this.pocketButtonResetPassword_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Forgot Password";
            // 
            // ForgotPasswordView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ForgotPasswordView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
