/*
 * Shows one calibration parameter's description, current value, range and a second labelled value,
 * and collects a new value in a text box fed by an on-screen number keyboard. A caller fills the
 * display properties and subscribes to UpdateValue and Cancel. Pressing Enter in the box or
 * tapping OK raises UpdateValue, and the back key raises Cancel. Typed keys are filtered to
 * digits, backspace, minus and dot, and to the letters A–F as well when IsHex is set. ControlId
 * gives four ids, each with a second alias name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.Presenter.Generic;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.PocketIQ.Generic
{
    public class CalibrationNumericView : GuiExtensionView, ICalibrationNumericView
    {
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private PocketTextBox textBoxNewValue;
        private PocketLabel labelCurrentValueHeader;
        private PocketLabel labelNewValueHeader;
        private PocketLabel labelRangeHeader;
        private PocketLabel labelRange;
        private PocketLabel labelTattleTaleHeader;
        private PocketLabel labelCurrentValue;
        private PocketLabel labelTattleTale;
        private PocketKeyboard pocketKeyboard1;
         private	PocketLabel labelDescription;
        private PocketButton pocketButtonOk;
        /// <summary>
        /// Read by the key filter on each keypress, so a change through IsHex applies from the next
        /// key typed. Input starts out decimal-only.
        /// </summary>
        private bool isHex = false;

        protected override void Dispose(bool disposing)
        {
            // hide the keyboard, as it belongs to the MainForm
            if (disposing)
                this.pocketKeyboard1.Hide();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationNumericView));
            this.textBoxNewValue = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.labelCurrentValueHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelNewValueHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelRangeHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelRange = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelTattleTaleHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelCurrentValue = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.labelTattleTale = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.labelDescription = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonOk = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.labelDescription);
            this.pocketPanel1.Controls.Add(this.labelTattleTale);
            this.pocketPanel1.Controls.Add(this.labelNewValueHeader);
            this.pocketPanel1.Controls.Add(this.labelCurrentValue);
            this.pocketPanel1.Controls.Add(this.labelTattleTaleHeader);
            this.pocketPanel1.Controls.Add(this.labelRange);
            this.pocketPanel1.Controls.Add(this.labelCurrentValueHeader);
            this.pocketPanel1.Controls.Add(this.labelRangeHeader);
            this.pocketPanel1.Controls.Add(this.textBoxNewValue);
            this.pocketPanel1.Size = new System.Drawing.Size(720, 924);
            // 
            // textBoxNewValue
            // 
            resources.ApplyResources(this.textBoxNewValue, "textBoxNewValue");
            this.textBoxNewValue.Name = "textBoxNewValue";
            this.textBoxNewValue.TextChanged += new System.EventHandler(this.textBoxExNewValue_TextChanged);
            this.textBoxNewValue.Click += new System.EventHandler(this.textBoxExNewValue_Click);
            this.textBoxNewValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxExNewValue_KeyPress);
            // 
            // labelCurrentValueHeader
            // 
            resources.ApplyResources(this.labelCurrentValueHeader, "labelCurrentValueHeader");
            this.labelCurrentValueHeader.Name = "labelCurrentValueHeader";
            // 
            // labelNewValueHeader
            // 
            resources.ApplyResources(this.labelNewValueHeader, "labelNewValueHeader");
            this.labelNewValueHeader.Name = "labelNewValueHeader";
            // 
            // labelRangeHeader
            // 
            resources.ApplyResources(this.labelRangeHeader, "labelRangeHeader");
            this.labelRangeHeader.Name = "labelRangeHeader";
            // 
            // labelRange
            // 
            resources.ApplyResources(this.labelRange, "labelRange");
            this.labelRange.Name = "labelRange";
            // 
            // labelTattleTaleHeader
            // 
            resources.ApplyResources(this.labelTattleTaleHeader, "labelTattleTaleHeader");
            this.labelTattleTaleHeader.Name = "labelTattleTaleHeader";
            // 
            // labelCurrentValue
            // 
            resources.ApplyResources(this.labelCurrentValue, "labelCurrentValue");
            this.labelCurrentValue.Name = "labelCurrentValue";
            // 
            // labelTattleTale
            // 
            resources.ApplyResources(this.labelTattleTale, "labelTattleTale");
            this.labelTattleTale.Name = "labelTattleTale";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // pocketButtonOk
            // 
            resources.ApplyResources(this.pocketButtonOk, "pocketButtonOk");
            this.pocketButtonOk.Name = "pocketButtonOk";
            this.pocketButtonOk.Click += new System.EventHandler(this.pocketButtonOk_Click);
            // 
            // CalibrationNumericView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonOk);
            this.HeaderText = "Parameter Details";
            this.Name = "CalibrationNumericView";
            this.Controls.SetChildIndex(this.pocketButtonOk, 0);
            this.Controls.SetChildIndex(this.pocketHeader1, 0);
            this.Controls.SetChildIndex(this.pocketPanel1, 0);
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public CalibrationNumericView()
        {
            InitializeComponent();
            this.labelDescription.Font = PocketIq2Style.SubHeadingFont;
        }

        protected override void OnBackKeyPressed(CancelEventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel(this, EventArgs.Empty);
            }

            // The press is marked as cancelled before the base call, so the base class receives it
            // already cancelled after the Cancel subscribers have run.
            e.Cancel = true;
            base.OnBackKeyPressed(e);
        }

        private void pocketButtonOk_Click(object sender, EventArgs e)
        {
            // Disabled before raising UpdateValue, so a second tap cannot raise it again. The
            // button comes back on only through TextChanged, when the box text changes to
            // something non-empty.
            this.pocketButtonOk.Enabled = false;

            if (this.UpdateValue != null)
            {
                this.UpdateValue(this, EventArgs.Empty);
            }
        }

        private void textBoxExNewValue_Click(object sender, EventArgs e)
        {
            this.pocketKeyboard1.Show(this.textBoxNewValue, KeyboardViewType.Numbers);
        }

        private void textBoxExNewValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Enter raises UpdateValue only when the box holds text. Unlike the OK button, it
                // leaves the button enabled.
                case (char)13:
                    // hide the keyboard
                   this.pocketKeyboard1.Hide();

                    // save off the new value
                    if (!string.IsNullOrEmpty(this.textBoxNewValue.Text))
                    {
                        if (this.UpdateValue != null)
                        {
                            UpdateValue(this, EventArgs.Empty);
                        }
                    }
                    break;
                // These keys pass with no further check, so a minus or a dot can be typed anywhere
                // and more than once. The text is not validated as a number here.
                case (char)8: // backspace
                case (char)45: // '-'
                case (char)46: // '.'
                    break;
                default:
                    // For example, with IsHex set, 'b' passes the pattern and is kept, while 'g'
                    // fails and is dropped. With IsHex clear, any non-number key such as 'b' is
                    // dropped.
                    if (!char.IsNumber(e.KeyChar))
                    {
                        // treat as hexadecimal
                        if (isHex)
                        {
                            // Matches exactly one character from A–F, in either case. The key is
                            // formatted into a one-character string so it can be tested against
                            // this pattern.
                            Regex r = new Regex(@"^([A-Fa-f]{1})$");
                            e.Handled = !r.IsMatch(string.Format("{0}", e.KeyChar));
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        private void textBoxExNewValue_TextChanged(object sender, EventArgs e)
        {
            // Keeps OK enabled only while there is text. This also re-enables the button after an
            // earlier tap once the text is edited.
            this.pocketButtonOk.Enabled = !string.IsNullOrEmpty(this.textBoxNewValue.Text);
        }

        #region Event Handlers

        public event EventHandler Cancel;

        public event EventHandler UpdateValue;

        #endregion

        #region ICalibrationNumericView Members

        public string DatapointDescription
        {
            get { return this.labelDescription.Text; }
            set { this.labelDescription.Text = value; }
        }

        public string DatapointValue
        {
            get { return this.labelCurrentValue.Text; }
            set { this.labelCurrentValue.Text = value; }
        }

        public bool IsHex
        {
            get { return isHex; }
            set { isHex = value; }
        }

        public string NewDatapointValue
        {
            get { return this.textBoxNewValue.Text; }
            set { this.textBoxNewValue.Text = value; }
        }

        public string Range
        {
            get { return this.labelRange.Text; }
            set { this.labelRange.Text = value; }
        }

        /// <summary>
        /// Writes to the header label, while TattleTaleValue writes to the value label beside it.
        /// </summary>
        public string TattleTaleDescription
        {
            get { return this.labelTattleTaleHeader.Text; }
            set { this.labelTattleTaleHeader.Text = value; }
        }

        public string TattleTaleValue
        {
            get { return this.labelTattleTale.Text; }
            set { this.labelTattleTale.Text = value; }
        }

        public int ShowMessage(string text, string caption, int buttons, int icon)
        {
            // The int arguments are cast directly to MessageViewButtons and MessageViewType, and
            // the result is cast back to int. Callers must therefore pass numbers that match those
            // enums' values.
            return (int)MessageViewHelper.Show(text, caption, (MessageViewButtons)buttons, (MessageViewType)icon);
        }

        #endregion

        object IGenericView.Invoke(Delegate e)
        {
            // Forwards to Control.Invoke, which runs the delegate on the control's UI thread and
            // returns its result.
            return this.Invoke(e);
        }
    }

    public enum ControlId
    {
        ChangeStringParameter = 1,
        ChangeEnumeratedParameter = 2,
        ChangeNumericParameter = 3,
        ChangePassword = 4,
        /// <summary>
        /// Each Tech member is an alias with the same value as its Change counterpart. Because of
        /// this, a switch cannot list both names of a pair as separate cases.
        /// </summary>
        TechString = ChangeStringParameter,
        TechEnum = ChangeEnumeratedParameter,
        TechNumeric = ChangeNumericParameter,
        TechPassword = ChangePassword
    }
}
