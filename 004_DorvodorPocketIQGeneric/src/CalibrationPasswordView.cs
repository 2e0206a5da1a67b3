/*
 * Lets the user type a calibration password twice, once in a password box and once in a
 * confirmation box, and reports the user's actions to a presenter through events. Both text boxes
 * share one set of handlers: tapping or focusing either box shows the on-screen keyboard in
 * password mode, and losing focus hides it. Typed characters are filtered by the key type stored
 * through SetAllowableKeys. The OK button raises UpdateValue and the back key raises Cancel;
 * subscribers then read Password1 and Password2.
 */
using System;
using System.ComponentModel;
using Dorvodor.PocketIQ.Controls;
using System.Windows.Forms;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Generic
{
    /// <summary>
    /// Summary description for CalibrationPasswordView.
    /// </summary>
    public class CalibrationPasswordView : GuiExtensionView, ICalibrationPasswordView
    {
        #region Instance Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private PocketButton pocketButtonOk;
        private PocketLabel labelDescription;
        private PocketLabel labelTattleTaleValue;
        private PocketLabel labelTattleTaleHeader;
        private PocketLabel labelPasswordHeader;
        private PocketLabel labelConfirmHeader;
        private PocketTextBox textBoxPasswordValue;
        private PocketTextBox textBoxConfirmValue;
        private PocketKeyboard pocketKeyboard1;

        /// <summary>
        /// Holds the enum's default value until SetAllowableKeys is called; textBoxKeyPress reads
        /// it on every character typed into either box.
        /// </summary>
        private KeyPressType allowableKeys;
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the base view always gets its own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CalibrationPasswordView));
            this.pocketButtonOk = new global::Dorvodor.PocketIQ.Controls.PocketButton();
            this.labelDescription = new global::Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelTattleTaleValue = new global::Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelTattleTaleHeader = new global::Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelConfirmHeader = new global::Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelPasswordHeader = new global::Dorvodor.PocketIQ.Controls.PocketLabel();
            this.textBoxPasswordValue = new global::Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.textBoxConfirmValue = new global::Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketKeyboard1 = new global::Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.textBoxConfirmValue);
            this.pocketPanel1.Controls.Add(this.textBoxPasswordValue);
            this.pocketPanel1.Controls.Add(this.labelPasswordHeader);
            this.pocketPanel1.Controls.Add(this.labelConfirmHeader);
            this.pocketPanel1.Controls.Add(this.labelTattleTaleValue);
            this.pocketPanel1.Controls.Add(this.labelTattleTaleHeader);
            this.pocketPanel1.Controls.Add(this.labelDescription);
            // 
            // pocketButtonOk
            // 
            resources.ApplyResources(this.pocketButtonOk, "pocketButtonOk");
            this.pocketButtonOk.Name = "pocketButtonOk";
            this.pocketButtonOk.Click += new System.EventHandler(this.pocketButtonOk_Click);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelTattleTaleValue
            // 
            resources.ApplyResources(this.labelTattleTaleValue, "labelTattleTaleValue");
            this.labelTattleTaleValue.Name = "labelTattleTaleValue";
            // 
            // labelTattleTaleHeader
            // 
            resources.ApplyResources(this.labelTattleTaleHeader, "labelTattleTaleHeader");
            this.labelTattleTaleHeader.Name = "labelTattleTaleHeader";
            // 
            // labelConfirmHeader
            // 
            resources.ApplyResources(this.labelConfirmHeader, "labelConfirmHeader");
            this.labelConfirmHeader.Name = "labelConfirmHeader";
            // 
            // labelPasswordHeader
            // 
            resources.ApplyResources(this.labelPasswordHeader, "labelPasswordHeader");
            this.labelPasswordHeader.Name = "labelPasswordHeader";
            // 
            // textBoxPasswordValue
            // 
            resources.ApplyResources(this.textBoxPasswordValue, "textBoxPasswordValue");
            this.textBoxPasswordValue.Name = "textBoxPasswordValue";
            this.textBoxPasswordValue.Click += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxPasswordValue.GotFocus += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxPasswordValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxKeyUp);
            this.textBoxPasswordValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
            this.textBoxPasswordValue.LostFocus += new System.EventHandler(this.textBoxLostFocus);
            // 
            // textBoxConfirmValue
            // 
            resources.ApplyResources(this.textBoxConfirmValue, "textBoxConfirmValue");
            this.textBoxConfirmValue.Name = "textBoxConfirmValue";
            this.textBoxConfirmValue.Click += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxConfirmValue.GotFocus += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxConfirmValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxKeyUp);
            this.textBoxConfirmValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
            this.textBoxConfirmValue.LostFocus += new System.EventHandler(this.textBoxLostFocus);
            // 
            // CalibrationPasswordView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonOk);
            this.HeaderText = "Parameter Details";
            this.Name = "CalibrationPasswordView";
            this.Controls.SetChildIndex(this.pocketHeader1, 0);
            this.Controls.SetChildIndex(this.pocketPanel1, 0);
            this.Controls.SetChildIndex(this.pocketButtonOk, 0);
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor(s)

        /// <summary>
        /// This is constructor for the CalibrationPasswordView
        /// </summary>
        public CalibrationPasswordView() : base()
        {
            // Must run first, because it creates labelDescription, which the next line changes.
            InitializeComponent();

            //these are dependent on the changed form size
            this.labelDescription.Font = PocketIq2Style.SubHeadingFont;
        }

        #endregion

        protected override void OnBackKeyPressed(System.ComponentModel.CancelEventArgs e)
        {

            if (this.Cancel != null)
                this.Cancel(this, EventArgs.Empty);

            // Set before the base handler runs, so the base receives an already-cancelled back
            // request after Cancel subscribers have run.
            e.Cancel = true;

            base.OnBackKeyPressed(e);
        }

        private void pocketButtonOk_Click(object sender, System.EventArgs e)
        {
            // The event carries no data, so subscribers must read Password1 and Password2 to get
            // what was typed.
            if (this.UpdateValue != null)
                this.UpdateValue(this, EventArgs.Empty);
        }

        private void textBoxGotFocus(object sender, System.EventArgs e)
        {
            // Wired to both Click and GotFocus, so tapping a box that already has focus still
            // brings the keyboard back.
            this.pocketKeyboard1.Show(sender as Control, KeyboardViewType.Password);
        }

        private void textBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Enter in the password box moves focus to the confirmation box, whose GotFocus
                // handler shows the keyboard for it. Enter in the confirmation box just hides the
                // keyboard.
                case (char)13:
                    if (sender.Equals(this.textBoxPasswordValue))
                    {
                        this.textBoxConfirmValue.Focus();
                    }
                    else
                    {
                        this.pocketKeyboard1.Hide();
                    }
                    break;
                // Backspace is never filtered, so the user can delete characters under any key
                // setting.
                case (char)8: //backspace
                    break;
                default:
                    // Setting Handled drops the character. With OnlyNumbers, 'a' is dropped; with
                    // OnlyLetters, '5' is dropped. A symbol such as '#' is dropped under every
                    // setting except LettersAndNumbers.
                    if (Char.IsNumber(e.KeyChar) == false && this.allowableKeys == KeyPressType.OnlyNumbers)
                        e.Handled = true;
                    else if (Char.IsLetter(e.KeyChar) == false && this.allowableKeys == KeyPressType.OnlyLetters)
                        e.Handled = true;
                    else if (Char.IsNumber(e.KeyChar) == false && Char.IsLetter(e.KeyChar) == false && this.allowableKeys != KeyPressType.LettersAndNumbers)
                        e.Handled = true;
                    break;
            }
        }

        private void textBoxKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void textBoxLostFocus(object sender, System.EventArgs e)
        {
            this.pocketKeyboard1.Hide();
        }

        #region ICalibrationView Members

        public event EventHandler Cancel;

        public event EventHandler UpdateValue;

        #endregion

        #region ICalibrationPasswordView Members

        public string Password1
        {
            get
            {
                return this.textBoxPasswordValue.Text;
            }
            set
            {
                this.textBoxPasswordValue.Text = value;
            }
        }

        public string Password2
        {
            get
            {
                return this.textBoxConfirmValue.Text;
            }
            set
            {
                this.textBoxConfirmValue.Text = value;
            }
        }

        public int MaximumPasswordLength
        {
            get
            {
                return this.textBoxPasswordValue.MaxLength;
            }
            set 
            {
                // Both boxes get the same limit, so the getter can read the password box alone.
                // Setting 8 caps each box at 8 typed characters.
                this.textBoxPasswordValue.MaxLength = value;
                this.textBoxConfirmValue.MaxLength = value;
            }
        }

        public string DatapointDescription
        {
            get
            {
                return this.labelDescription.Text;
            }
            set
            {
                this.labelDescription.Text = value;
            }
        }

        public string TattleTaleDescription
        {
            get
            {
                // Reads and writes labelTattleTaleHeader, not labelTattleTaleValue.
                return this.labelTattleTaleHeader.Text;
            }
            set
            {
                this.labelTattleTaleHeader.Text = value;
            }
        }

        public void SetAllowableKeys(KeyPressType allowableKeys)
        {
            // Only stores the setting. It affects keys typed from now on; text already in either
            // box is not checked again.
            this.allowableKeys = allowableKeys;
        }

        #endregion

        #region IMessageView Members

        public int ShowMessage(string text, string caption, int buttons, int icon)
        {
            // The int arguments are cast straight to MessageViewButtons and MessageViewType, and
            // the result is cast back to int. Callers must pass values those enums define.
            return (int)MessageViewHelper.Show(text,
                caption,
                (MessageViewButtons)buttons,
                (MessageViewType)icon);
        }

        #endregion

        #region PresenterResolver.IGenericView Members

        object Dorvodor.Presenter.Generic.IGenericView.Invoke(System.Delegate e)
        {
            // Forwards to Control.Invoke, which runs the delegate on the thread that owns this
            // view's handle.
            return base.Invoke(e);
        }

        #endregion
    }
}
