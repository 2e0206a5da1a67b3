/*
 * Shows a prompt with a single text box and OK and optional Cancel buttons, and reports how it was
 * closed through Result and the typed text through UserInput. OK, Enter in the text box and Cancel
 * each set the result and close the dialog. OnClosed turns a result still at None into Cancel, and
 * OnLoad resets it, so each showing starts fresh. When PasswordChar is non-zero the input is
 * masked, and a link lets the user switch between masked and plain text; the link's own text
 * records which state is active.
 */
using System;
using System.ComponentModel;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Dialogs
{
    public class TextInputDialog : PocketDialog
    {
        private MessageViewButtons buttons;
        /// <summary>
        /// Stays None until OK, Enter or Cancel sets it.
        /// </summary>
        private MessageViewResult result = MessageViewResult.None;

        /// <summary>
        /// Kept apart from the text box so that HidePassword can restore the mask after
        /// ShowPassword has cleared it.
        /// </summary>
        private char passwordChar;

        private IContainer components;
        private PocketButton pocketButtonCancel;
        private PocketButton pocketButtonOk;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabel1;
        private PocketPanel pocketPanel1;
        private PocketTextBox textBoxUserInput;
        private PocketKeyboard pocketKeyboard1;
        private LinkLabel linkLabelShowPassword;

        public TextInputDialog()
        {
            InitializeComponent();
            // Assigned to the field rather than the property, so the setter does not run; the
            // designer already shows both buttons, which matches OkCancel.
            buttons = MessageViewButtons.OkCancel;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Any close that did not go through OK, Enter or Cancel is reported as Cancel.
            if (result == MessageViewResult.None)
            {
                result = MessageViewResult.Cancel;
            }
            pocketKeyboard1.Hide();
            base.OnClosed(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            result = MessageViewResult.None;
            // Each showing starts masked, even if the previous one ended with the password
            // visible.
            HidePassword();
            base.OnLoad(e);
        }

        private void ShowPassword()
        {
            linkLabelShowPassword.Text = Strings.HidePassword;
            textBoxUserInput.PasswordChar = '\0';
        }

        private void HidePassword()
        {
            linkLabelShowPassword.Text = Strings.ShowPassword;
            textBoxUserInput.PasswordChar = PasswordChar;
        }

        #region Event Handlers

        private void linkLabelShowPassword_Click(object sender, EventArgs e)
        {
            // The link text is the toggle state: while it reads Strings.ShowPassword, the input is
            // masked.
            if (linkLabelShowPassword.Text == Strings.ShowPassword)
            {
                ShowPassword();
            }
            else
            {
                HidePassword();
            }
        }

        private void pocketButtonOk_Click(object sender, EventArgs e)
        {
            result = MessageViewResult.Ok;
            Close();
        }

        private void pocketButtonCancel_Click(object sender, EventArgs e)
        {
            result = MessageViewResult.Cancel;
            Close();
        }

        private void textBoxUserInput_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                result = MessageViewResult.Ok;
                Close();
            }
        }

        #endregion Event Handlers

        #region Public Properties

        public MessageViewButtons Buttons
        {
            get
            {
                return buttons;
            }
            set
            {
                // Only OkCancel and Ok change button visibility; any other value is stored but
                // leaves the buttons as they were.
                if ( buttons != value )
                {
                    buttons = value;
                    switch ( buttons )
                    {
                        case MessageViewButtons.OkCancel:
                            pocketButtonCancel.Visible = true;
                            pocketButtonOk.Visible = true;
                            break;

                        case MessageViewButtons.Ok:
                            pocketButtonCancel.Visible = false;
                            pocketButtonOk.Visible = true;
                            break;
                    }
                }
            }
        }

        public char PasswordChar
        {
            get
            {
                return passwordChar;
            }
            set
            {
                passwordChar = value;
                textBoxUserInput.PasswordChar = value;

                // '\0' is the value ShowPassword uses to unmask, so the toggle link appears only
                // for a real mask character.
                linkLabelShowPassword.Visible = value != '\0' ? true : false;
            }
        }

        public string Message
        {
            get
            {
                return pocketLabel1.Text;
            }
            set
            {
                pocketLabel1.Text = value;
            }
        }

        public MessageViewResult Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Read after the dialog closes; Result tells whether the text was confirmed.
        /// </summary>
        public string UserInput
        {
            get
            {
                return textBoxUserInput.Text;
            }
            set
            {
                textBoxUserInput.Text = value;
            }
        }

        #endregion Public Properties

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonOk = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabel1 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketPanel1 = new Dorvodor.PocketIQ.Controls.PocketPanel();
            this.linkLabelShowPassword = new System.Windows.Forms.LinkLabel();
            this.textBoxUserInput = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketButtonCancel
            // 
            this.pocketButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pocketButtonCancel.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Negative;
            this.pocketButtonCancel.TabIndex = 3;
            this.pocketButtonCancel.Text = "Cancel";
            this.pocketButtonCancel.Click += new System.EventHandler(this.pocketButtonCancel_Click);
            // 
            // pocketButtonOk
            // 
            this.pocketButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonOk.Location = new System.Drawing.Point(365, 930);
            this.pocketButtonOk.Name = "pocketButtonOk";
            this.pocketButtonOk.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonOk.TabIndex = 4;
            this.pocketButtonOk.Text = "OK";
            this.pocketButtonOk.Click += new System.EventHandler(this.pocketButtonOk_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Input Required";
            // 
            // pocketLabel1
            // 
            this.pocketLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabel1.Location = new System.Drawing.Point(40, 60);
            this.pocketLabel1.Name = "pocketLabel1";
            this.pocketLabel1.Size = new System.Drawing.Size(640, 91);
            this.pocketLabel1.TabIndex = 0;
            this.pocketLabel1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.BottomCenter;
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.linkLabelShowPassword);
            this.pocketPanel1.Controls.Add(this.pocketLabel1);
            this.pocketPanel1.Controls.Add(this.pocketButtonCancel);
            this.pocketPanel1.Controls.Add(this.pocketButtonOk);
            this.pocketPanel1.Controls.Add(this.textBoxUserInput);
            this.pocketPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pocketPanel1.Location = new System.Drawing.Point(0, 60);
            this.pocketPanel1.Name = "pocketPanel1";
            this.pocketPanel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // linkLabelShowPassword
            // 
            this.linkLabelShowPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelShowPassword.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Underline);
            this.linkLabelShowPassword.Location = new System.Drawing.Point(40, 260);
            this.linkLabelShowPassword.Name = "linkLabelShowPassword";
            this.linkLabelShowPassword.Size = new System.Drawing.Size(640, 50);
            this.linkLabelShowPassword.TabIndex = 2;
            this.linkLabelShowPassword.Text = "Show Password";
            this.linkLabelShowPassword.Visible = false;
            this.linkLabelShowPassword.Click += new System.EventHandler(this.linkLabelShowPassword_Click);
            // 
            // textBoxUserInput
            // 
            this.textBoxUserInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserInput.Location = new System.Drawing.Point(40, 200);
            this.textBoxUserInput.Name = "textBoxUserInput";
            this.textBoxUserInput.Size = new System.Drawing.Size(640, 45);
            this.textBoxUserInput.TabIndex = 1;
            this.textBoxUserInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxUserInput_KeyUp);
            // 
            // TextInputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(720, 1100);
            this.Controls.Add(this.pocketPanel1);
            this.Controls.Add(this.pocketHeader1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TextInputDialog";
            this.Text = "TextInputDialog";
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent

        #endregion Windows Form Designer generated code
    }
}
