/*
 * Shows a calibration datapoint's description, its current value and a text box for a new string
 * value. The new value is passed to a presenter when OK is pressed. Focusing or tapping the text
 * box shows the on-screen keyboard in normal-text mode. Enter or losing focus hides it. The back
 * key raises Cancel. OK disables itself and raises ItemSelected with the box's text. Both public
 * events use explicit accessors over private event fields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Generic
{
    /// <summary>
    /// Summary description for CalibrationStringView.
    /// </summary>
    public class CalibrationStringView : GuiExtensionView, ICalibrationStringView
    {
        #region Instance Variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Backing delegates for the public Cancel and ItemSelected accessors. They are raised by
        /// OnBackKeyPressed and pocketButtonOk_Click.
        /// </summary>
        private event EventHandler _cancel;
        private event EventHandler<GenericEventArgs<string>> _itemSelected;

        PocketButton pocketButtonOk;
        PocketLabel labelDescription;
        PocketLabel labelTattleTale;
        PocketLabel labelNewValueHeader;
        PocketTextBox textBoxNewValue;
        PocketKeyboard pocketKeyboard1;
        PocketLabel labelCurrentValue;
        PocketLabel labelCurrentValueHeader;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// This is constructor for the CalibrationStringView
        /// </summary>
        public CalibrationStringView()
        {
            InitializeComponent();

            //these are dependent on the changed form size
            this.labelDescription.Font = PocketIq2Style.SubHeadingFont;
            // Set after InitializeComponent, because the labels do not exist before it runs.
            this.labelCurrentValue.Font = PocketIq2Style.DefaultEmphasizedFont;
        }

        #endregion

        protected override void OnBackKeyPressed(System.ComponentModel.CancelEventArgs e)
        {
            if (_cancel != null)
                _cancel(this, EventArgs.Empty);

            // Set after Cancel subscribers run, so the base handler gets the back request already
            // cancelled.
            e.Cancel = true;

            base.OnBackKeyPressed(e);
        }

        private void pocketButtonOk_Click(object sender, EventArgs e)
        {
            // A disabled button raises no Click, and nothing in this class enables it again. So
            // only the first tap can raise ItemSelected.
            pocketButtonOk.Enabled = false;
            if (_itemSelected != null)
                _itemSelected(this, new GenericEventArgs<string>(textBoxNewValue.Text));
        }

        private void textBoxGotFocus(object sender, System.EventArgs e)
        {
            // Uses NormalText rather than Password, so the keyboard offers ordinary text entry for
            // the value.
            pocketKeyboard1.Show(sender as Control, KeyboardViewType.NormalText);
        }

        private void textBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Unlike the password view, no characters are filtered here. Only Enter does anything,
            // and backspace is listed without effect.
            switch (e.KeyChar)
            {
                case (char)13:
                    pocketKeyboard1.Hide();
                    break;
                case (char)8: //backspace
                    break;
            }
        }

        private void textBoxLostFocus(object sender, System.EventArgs e)
        {
            pocketKeyboard1.Hide();
        }

        #region ICalibrationView Members

        public event EventHandler Cancel
        {
            // These accessors just add and remove handlers on the private field. Subscribers are
            // reached only through _cancel.
            add { _cancel += value; }
            remove { _cancel -= value; }
        }

        public event EventHandler<GenericEventArgs<string>> ItemSelected
        {
            add { _itemSelected += value; }
            remove { _itemSelected -= value; }
        }

        #endregion

        #region ICalibrationStringView Members

        public string DatapointDescription
        {
            get
            {
                return labelDescription.Text;
            }
            set
            {
                labelDescription.Text = value;
            }
        }

        public string DatapointValue
        {
            get
            {
                // Shown in labelCurrentValue, separate from the editable box. Setting it does not
                // change textBoxNewValue.
                return labelCurrentValue.Text;
            }
            set
            {
                labelCurrentValue.Text = value;
            }
        }

        public string TattleTaleDescription
        {
            get
            {
                return labelTattleTale.Text;
            }
            set
            {
                labelTattleTale.Text = value;
            }
        }

        #endregion

        #region IMessageView Members

        public int ShowMessage(string text, string caption, int buttons, int icon)
        {
            // The int arguments are cast directly to MessageViewButtons and MessageViewType, so
            // callers must pass values those enums define.
            return (int)MessageViewHelper.Show(text,
                caption,
                (MessageViewButtons)buttons,
                (MessageViewType)icon);
        }

        #endregion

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
            // Called on every path, so the base view always performs its own cleanup.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CalibrationStringView));
            this.pocketButtonOk = new PocketButton();
            this.labelDescription = new PocketLabel();
            this.labelTattleTale = new PocketLabel();
            this.labelNewValueHeader = new PocketLabel();
            this.textBoxNewValue = new PocketTextBox();
            this.pocketKeyboard1 = new PocketKeyboard();
            this.labelCurrentValue = new PocketLabel();
            this.labelCurrentValueHeader = new PocketLabel();
            this.pocketPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketPanel1
            // 
            this.pocketPanel1.Controls.Add(this.labelCurrentValue);
            this.pocketPanel1.Controls.Add(this.labelCurrentValueHeader);
            this.pocketPanel1.Controls.Add(this.textBoxNewValue);
            this.pocketPanel1.Controls.Add(this.labelNewValueHeader);
            this.pocketPanel1.Controls.Add(this.labelTattleTale);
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
            // labelTattleTale
            // 
            resources.ApplyResources(this.labelTattleTale, "labelTattleTale");
            this.labelTattleTale.Name = "labelTattleTale";
            // 
            // labelNewValueHeader
            // 
            resources.ApplyResources(this.labelNewValueHeader, "labelNewValueHeader");
            this.labelNewValueHeader.Name = "labelNewValueHeader";
            // 
            // textBoxNewValue
            // 
            resources.ApplyResources(this.textBoxNewValue, "textBoxNewValue");
            this.textBoxNewValue.Name = "textBoxNewValue";
            this.textBoxNewValue.Click += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxNewValue.GotFocus += new System.EventHandler(this.textBoxGotFocus);
            this.textBoxNewValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
            this.textBoxNewValue.LostFocus += new System.EventHandler(this.textBoxLostFocus);
            // 
            // labelCurrentValue
            // 
            resources.ApplyResources(this.labelCurrentValue, "labelCurrentValue");
            this.labelCurrentValue.Name = "labelCurrentValue";
            // 
            // labelCurrentValueHeader
            // 
            resources.ApplyResources(this.labelCurrentValueHeader, "labelCurrentValueHeader");
            this.labelCurrentValueHeader.Name = "labelCurrentValueHeader";
            // 
            // CalibrationStringView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonOk);
            this.HeaderText = "Parameter Details";
            this.Name = "CalibrationStringView";
            this.Controls.SetChildIndex(this.pocketHeader1, 0);
            this.Controls.SetChildIndex(this.pocketPanel1, 0);
            this.Controls.SetChildIndex(this.pocketButtonOk, 0);
            this.pocketPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region PresenterResolver.IGenericView Members

        object Dorvodor.Presenter.Generic.IGenericView.Invoke(Delegate e)
        {
            // Forwards to Control.Invoke, which runs the delegate on the thread that owns this
            // view's handle.
            return base.Invoke(e);
        }

        #endregion
    }
}
