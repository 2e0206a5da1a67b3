/*
 * A form for adding a new printer or editing an existing one, which reports the user's choices
 * through events instead of saving anything itself. DisplaySupportedModels fills the model list,
 * and DisplayPrinter then clears the form and either loads an existing printer's settings or
 * leaves it blank for a new one. The stored printer field decides whether OK raises AddPrinter or
 * UpdatePrinter, and whether the delete and test-page buttons are shown. IsUsbPrinter hides the
 * network and authentication fields, and the authentication check box shows or hides the
 * credential fields. Tapping a text box opens the on-screen keyboard; pressing Enter or leaving
 * the view hides it.
 */
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Common;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class AddPrinterView : PocketView, IAddPrinterView
    {
        private IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketKeyboard pocketKeyboard1;
        private Panel panel1;
        private PocketLabel pocketLabelPrinterName;
        private PocketTextBox textBoxExPrinterName;
        private PocketCheckBox checkBoxAuthentication;
        private PocketLabel pocketLabelPrinter;
        private PocketLabel pocketLabelExample;
        private PocketTextBox textBoxExNetworkPath;
        private PocketLabel pocketLabelNetworkPath;
        private PocketLabel pocketLabelUserdomain;
        private PocketTextBox textBoxExUserdomain;
        private PocketTextBox textBoxExPassword;
        private PocketLabel pocketLabelPassword;
        private PocketTextBox textBoxExUsername;
        private PocketLabel pocketLabelUsername;
        private PocketButton pocketButtonOk;
        private PocketButton pocketButtonPrintTestPage;
        private PocketButton pocketButtonDelete;
        private LinkLabel linkLabelShowPassword;

        /// <summary>
        /// The printer being edited, or null when the form is adding a new one; DisplayPrinter sets
        /// it, and UpdateView and pocketButtonOk_Click read it.
        /// </summary>
        private Printer printer = null;

        public event EventHandler<GenericEventArgs<Printer>> AddPrinter;
        public event EventHandler<GenericEventArgs<Printer>> DeletePrinter;
        public event EventHandler<GenericEventArgs<Printer>> PrintPage;
        public event EventHandler<GenericEventArgs<Printer>> UpdatePrinter;
        /// <summary>
        /// Must be set before DisplayPrinter, which uses it to choose the header text and, through
        /// UpdateView, which fields are visible; CreatePrinterParameters also reads it to choose
        /// the port number.
        /// </summary>
        public bool IsUsbPrinter { get; set; }

        public AddPrinterView()
        {
            InitializeComponent();
            pocketLabelExample.Font = PocketIq2Style.CaptionFont;
            this.linkLabelShowPassword.Font = PocketIq2Style.CaptionFont;
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Closes the on-screen keyboard so it does not stay open over whatever view comes
            // next.
            this.pocketKeyboard1.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddPrinterView));
            this.pocketHeader1 = new PocketHeader();
            this.pocketKeyboard1 = new PocketKeyboard();
            this.panel1 = new Panel();
            this.linkLabelShowPassword = new LinkLabel();
            this.pocketComboBoxPrinter = new PocketComboBox();
            this.pocketButtonPrintTestPage = new PocketButton();
            this.pocketButtonDelete = new PocketButton();
            this.pocketButtonOk = new PocketButton();
            this.textBoxExUserdomain = new PocketTextBox();
            this.textBoxExPassword = new PocketTextBox();
            this.pocketLabelPassword = new PocketLabel();
            this.textBoxExUsername = new PocketTextBox();
            this.pocketLabelUsername = new PocketLabel();
            this.pocketLabelUserdomain = new PocketLabel();
            this.checkBoxAuthentication = new PocketCheckBox();
            this.pocketLabelExample = new PocketLabel();
            this.textBoxExNetworkPath = new PocketTextBox();
            this.pocketLabelNetworkPath = new PocketLabel();
            this.pocketLabelPrinter = new PocketLabel();
            this.textBoxExPrinterName = new PocketTextBox();
            this.pocketLabelPrinterName = new PocketLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabelShowPassword);
            this.panel1.Controls.Add(this.pocketComboBoxPrinter);
            this.panel1.Controls.Add(this.pocketButtonPrintTestPage);
            this.panel1.Controls.Add(this.pocketButtonDelete);
            this.panel1.Controls.Add(this.pocketButtonOk);
            this.panel1.Controls.Add(this.textBoxExUserdomain);
            this.panel1.Controls.Add(this.textBoxExPassword);
            this.panel1.Controls.Add(this.pocketLabelPassword);
            this.panel1.Controls.Add(this.textBoxExUsername);
            this.panel1.Controls.Add(this.pocketLabelUsername);
            this.panel1.Controls.Add(this.pocketLabelUserdomain);
            this.panel1.Controls.Add(this.checkBoxAuthentication);
            this.panel1.Controls.Add(this.pocketLabelExample);
            this.panel1.Controls.Add(this.textBoxExNetworkPath);
            this.panel1.Controls.Add(this.pocketLabelNetworkPath);
            this.panel1.Controls.Add(this.pocketLabelPrinter);
            this.panel1.Controls.Add(this.textBoxExPrinterName);
            this.panel1.Controls.Add(this.pocketLabelPrinterName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // linkLabelShowPassword
            // 
            resources.ApplyResources(this.linkLabelShowPassword, "linkLabelShowPassword");
            this.linkLabelShowPassword.Name = "linkLabelShowPassword";
            this.linkLabelShowPassword.Click += new EventHandler(this.linkLabelShowPassword_Click);
            // 
            // pocketComboBoxPrinter
            // 
            resources.ApplyResources(this.pocketComboBoxPrinter, "pocketComboBoxPrinter");
            this.pocketComboBoxPrinter.Name = "pocketComboBoxPrinter";
            // 
            // pocketButtonPrintTestPage
            // 
            resources.ApplyResources(this.pocketButtonPrintTestPage, "pocketButtonPrintTestPage");
            this.pocketButtonPrintTestPage.Name = "pocketButtonPrintTestPage";
            this.pocketButtonPrintTestPage.Click += new EventHandler(this.pocketButtonPrintTestPage_Click);
            // 
            // pocketButtonDelete
            // 
            resources.ApplyResources(this.pocketButtonDelete, "pocketButtonDelete");
            this.pocketButtonDelete.Name = "pocketButtonDelete";
            this.pocketButtonDelete.Style = PocketButtonStyle.Warning;
            this.pocketButtonDelete.Click += new EventHandler(this.pocketButtonDelete_Click);
            // 
            // pocketButtonOk
            // 
            resources.ApplyResources(this.pocketButtonOk, "pocketButtonOk");
            this.pocketButtonOk.Name = "pocketButtonOk";
            this.pocketButtonOk.Click += new EventHandler(this.pocketButtonOk_Click);
            // 
            // textBoxExUserdomain
            // 
            resources.ApplyResources(this.textBoxExUserdomain, "textBoxExUserdomain");
            this.textBoxExUserdomain.Name = "textBoxExUserdomain";
            this.textBoxExUserdomain.Click += new EventHandler(this.textBoxEx_Click);
            this.textBoxExUserdomain.KeyUp += new KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // textBoxExPassword
            // 
            resources.ApplyResources(this.textBoxExPassword, "textBoxExPassword");
            this.textBoxExPassword.Name = "textBoxExPassword";
            this.textBoxExPassword.Click += new EventHandler(this.textBoxEx_Click);
            this.textBoxExPassword.KeyUp += new KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelPassword
            // 
            resources.ApplyResources(this.pocketLabelPassword, "pocketLabelPassword");
            this.pocketLabelPassword.Name = "pocketLabelPassword";
            // 
            // textBoxExUsername
            // 
            resources.ApplyResources(this.textBoxExUsername, "textBoxExUsername");
            this.textBoxExUsername.Name = "textBoxExUsername";
            this.textBoxExUsername.Click += new EventHandler(this.textBoxEx_Click);
            this.textBoxExUsername.KeyUp += new KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelUsername
            // 
            resources.ApplyResources(this.pocketLabelUsername, "pocketLabelUsername");
            this.pocketLabelUsername.Name = "pocketLabelUsername";
            // 
            // pocketLabelUserdomain
            // 
            resources.ApplyResources(this.pocketLabelUserdomain, "pocketLabelUserdomain");
            this.pocketLabelUserdomain.Name = "pocketLabelUserdomain";
            // 
            // checkBoxAuthentication
            // 
            resources.ApplyResources(this.checkBoxAuthentication, "checkBoxAuthentication");
            this.checkBoxAuthentication.Name = "checkBoxAuthentication";
            this.checkBoxAuthentication.CheckStateChanged += new EventHandler(this.checkBoxAuthentication_CheckStateChanged);
            // 
            // pocketLabelExample
            // 
            resources.ApplyResources(this.pocketLabelExample, "pocketLabelExample");
            this.pocketLabelExample.Name = "pocketLabelExample";
            // 
            // textBoxExNetworkPath
            // 
            resources.ApplyResources(this.textBoxExNetworkPath, "textBoxExNetworkPath");
            this.textBoxExNetworkPath.Name = "textBoxExNetworkPath";
            this.textBoxExNetworkPath.Click += new EventHandler(this.textBoxEx_Click);
            this.textBoxExNetworkPath.KeyUp += new KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelNetworkPath
            // 
            resources.ApplyResources(this.pocketLabelNetworkPath, "pocketLabelNetworkPath");
            this.pocketLabelNetworkPath.Name = "pocketLabelNetworkPath";
            // 
            // pocketLabelPrinter
            // 
            resources.ApplyResources(this.pocketLabelPrinter, "pocketLabelPrinter");
            this.pocketLabelPrinter.Name = "pocketLabelPrinter";
            // 
            // textBoxExPrinterName
            // 
            resources.ApplyResources(this.textBoxExPrinterName, "textBoxExPrinterName");
            this.textBoxExPrinterName.Name = "textBoxExPrinterName";
            this.textBoxExPrinterName.Click += new EventHandler(this.textBoxEx_Click);
            this.textBoxExPrinterName.KeyUp += new KeyEventHandler(this.textBoxEx_KeyUp);
            // 
            // pocketLabelPrinterName
            // 
            resources.ApplyResources(this.pocketLabelPrinterName, "pocketLabelPrinterName");
            this.pocketLabelPrinterName.Name = "pocketLabelPrinterName";
            // 
            // AddPrinterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "AddPrinterView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private PocketComboBox pocketComboBoxPrinter;

        /// <summary>
        /// Returns every input and label colour to its blank state so nothing from a previous
        /// printer or failed validation carries over; DisplayPrinter calls it before loading new
        /// values.
        /// </summary>
        private void ResetControls()
        {
            this.textBoxExPrinterName.Text = String.Empty;
            // Selects the first model as the default, so the model list should already hold at
            // least one item from DisplaySupportedModels.
            this.pocketComboBoxPrinter.SelectedIndex = 0;
            this.textBoxExNetworkPath.Text = String.Empty;
            this.checkBoxAuthentication.Checked = false;
            this.textBoxExUsername.Text = String.Empty;
            this.textBoxExPassword.Text = String.Empty;
            this.textBoxExUserdomain.Text = String.Empty;

            this.pocketLabelPrinterName.ForeColor = SystemColors.ControlText;
            this.pocketLabelNetworkPath.ForeColor = SystemColors.ControlText;
            this.pocketLabelUsername.ForeColor = SystemColors.ControlText;
            this.pocketLabelUserdomain.ForeColor = SystemColors.ControlText;
            this.pocketLabelPassword.ForeColor = SystemColors.ControlText;

            // The password is masked again, because a previous session may have left it shown in
            // plain text.
            this.HidePassword();
        }

        /// <summary>
        /// Works out which controls are visible from IsUsbPrinter, the authentication check box and
        /// whether an existing printer is loaded; it is called again whenever the check box
        /// changes.
        /// </summary>
        private void UpdateView()
        {
            this.pocketLabelNetworkPath.Visible = !this.IsUsbPrinter;
            this.textBoxExNetworkPath.Visible = !this.IsUsbPrinter;
            this.pocketLabelExample.Visible = !this.IsUsbPrinter;
            this.checkBoxAuthentication.Visible = !this.IsUsbPrinter;

            // Credential fields follow only the check box, not IsUsbPrinter, so for a USB printer
            // they stay hidden only while the hidden check box is unchecked.
            bool authenticationRequired = this.checkBoxAuthentication.Checked;
            this.pocketLabelUsername.Visible = authenticationRequired;
            this.textBoxExUsername.Visible = authenticationRequired;
            this.pocketLabelPassword.Visible = authenticationRequired;
            this.textBoxExPassword.Visible = authenticationRequired;
            this.linkLabelShowPassword.Visible = authenticationRequired;
            this.pocketLabelUserdomain.Visible = authenticationRequired;
            this.textBoxExUserdomain.Visible = authenticationRequired;
            // Delete and test-page actions are offered only for an existing printer, never while
            // adding a new one.
            this.pocketButtonDelete.Visible = (this.printer != null);
            this.pocketButtonPrintTestPage.Visible = (this.printer != null);
        }

        /// <summary>
        /// Builds a new Printer from the current control values instead of reusing the stored
        /// printer field, so every event handler receives exactly what is on screen.
        /// </summary>
        private Printer CreatePrinterParameters()
        {
            // Reads the model from the Tag that DisplaySupportedModels attached to each list item,
            // so it depends on an item being selected.
            PrinterItem selectedPrinter = (PrinterItem)this.pocketComboBoxPrinter.SelectedItem.Tag;
            Printer newPrinter = new Printer();
            newPrinter.IsDefault = false;
            // USB printers get port 18 and all others get port 10.
            newPrinter.Port = (this.IsUsbPrinter) ? 18 : 10;
            newPrinter.Name = this.textBoxExPrinterName.Text;
            newPrinter.Driver = (int)selectedPrinter.Printer;
            newPrinter.Location = this.textBoxExNetworkPath.Text;
            newPrinter.RequiresAuthentication = this.checkBoxAuthentication.Checked;
            // When authentication is off, the credentials are saved as empty strings, so any text
            // left in the hidden fields is thrown away.
            if (this.checkBoxAuthentication.Checked)
            {
                newPrinter.Username = this.textBoxExUsername.Text;
                newPrinter.Password = this.textBoxExPassword.Text;
                newPrinter.Domain = this.textBoxExUserdomain.Text;
            }
            else
            {
                newPrinter.Username = String.Empty;
                newPrinter.Password = String.Empty;
                newPrinter.Domain = String.Empty;
            }

            return newPrinter;
        }

        /// <summary>
        /// Passing null prepares the form for a new printer, and the header text then depends on
        /// IsUsbPrinter; anything else loads that printer's settings for editing.
        /// </summary>
        public void DisplayPrinter(Printer printerSettings)
        {
            this.ResetControls();
            if (printerSettings != null)
            {
                this.pocketHeader1.Text = Strings.PrinterDetails;
                this.printer = printerSettings;
                this.textBoxExPrinterName.Text = printerSettings.Name;
                PrinterItem printerItem;
                // Finds the list item whose model matches the stored driver number; if none
                // matches, the first item chosen by ResetControls stays selected.
                foreach (PocketListItem item in this.pocketComboBoxPrinter.Items)
                {
                    printerItem = (PrinterItem)item.Tag;
                    if (((int)printerItem.Printer) == printerSettings.Driver)
                    {
                        this.pocketComboBoxPrinter.SelectedItem = item;
                        break;
                    }
                }
                this.textBoxExNetworkPath.Text = printerSettings.Location;
                // Changing Checked raises CheckStateChanged, which runs UpdateView before the
                // credential fields are filled.
                this.checkBoxAuthentication.Checked = printerSettings.RequiresAuthentication;
                this.textBoxExUsername.Text = printerSettings.Username;
                this.textBoxExPassword.Text = printerSettings.Password;
                this.textBoxExUserdomain.Text = printerSettings.Domain;
            }
            else
            {
                this.pocketHeader1.Text = (this.IsUsbPrinter) ? Strings.AddUsbPrinter : Strings.AddNetworkPrinter;
                this.printer = null;
            }
            // Runs last so that the delete and test-page buttons reflect the printer field set
            // above.
            this.UpdateView();
        }

        /// <summary>
        /// Replaces the whole model list; BeginUpdate and EndUpdate keep the combo box from
        /// redrawing once for every item added.
        /// </summary>
        public void DisplaySupportedModels(IEnumerable<PrinterItem> printers)
        {
            this.pocketComboBoxPrinter.BeginUpdate();

            this.pocketComboBoxPrinter.Items.Clear();
            PocketListItem item;
            foreach (PrinterItem printerItem in printers)
            {
                item = new PocketListItem(printerItem.Description);
                item.Tag = printerItem;
                this.pocketComboBoxPrinter.Items.Add(item);
            }

            this.pocketComboBoxPrinter.EndUpdate();
        }

        private void HidePassword()
        {
            this.linkLabelShowPassword.Text = Strings.ShowPassword;
            // The asterisk masks the password characters, and the null character in ShowPassword
            // turns masking off.
            this.textBoxExPassword.PasswordChar = '*';
        }

        private void ShowPassword()
        {
            this.linkLabelShowPassword.Text = Strings.HidePassword;
            this.textBoxExPassword.PasswordChar = '\0';
        }

        private void textBoxEx_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.pocketKeyboard1.Hide();
            }
        }

        private void textBoxEx_Click(object sender, EventArgs e)
        {
            // The shared handler for all five text boxes; the sender is handed to the keyboard so
            // it types into whichever box was tapped.
            this.pocketKeyboard1.Show((TextBoxEx)sender);
        }

        private void checkBoxAuthentication_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        private void linkLabelShowPassword_Click(object sender, EventArgs e)
        {
            // The link's current text stands for the state: while it reads "show", the password is
            // still masked.
            if (this.linkLabelShowPassword.Text == Strings.ShowPassword)
            {
                this.ShowPassword();
            }
            else
            {
                this.HidePassword();
            }
        }

        /// <summary>
        /// Checks every field before returning, so all missing entries are marked red at once and
        /// fixed ones go back to the normal colour.
        /// </summary>
        private void pocketButtonOk_Click(object sender, EventArgs e)
        {
            bool validationFails = false;

            // Name, path, user name and domain are trimmed only for this check, so text made only
            // of spaces counts as empty; CreatePrinterParameters still saves the untrimmed text.
            string printerName = this.textBoxExPrinterName.Text.Trim();
            string networkPath = this.textBoxExNetworkPath.Text.Trim();
            string username = this.textBoxExUsername.Text.Trim();
            string udomain = this.textBoxExUserdomain.Text.Trim();

            if (printerName.Length == 0)
            {
                validationFails = true;
                this.pocketLabelPrinterName.ForeColor = Color.Red;
            }
            else
            {
                this.pocketLabelPrinterName.ForeColor = SystemColors.ControlText;
            }

            // The network path is required only for network printers.
            if (!this.IsUsbPrinter && (networkPath.Length == 0))
            {
                validationFails = true;
                this.pocketLabelNetworkPath.ForeColor = Color.Red;
            }
            else
            {
                this.pocketLabelNetworkPath.ForeColor = SystemColors.ControlText;
            }

            if (this.checkBoxAuthentication.Checked)
            {
                if (username.Length == 0)
                {
                    validationFails = true;
                    this.pocketLabelUsername.ForeColor = Color.Red;
                }
                else
                {
                    this.pocketLabelUsername.ForeColor = SystemColors.ControlText;
                }

                if (udomain.Length == 0)
                {
                    validationFails = true;
                    this.pocketLabelUserdomain.ForeColor = Color.Red;
                }
                else
                {
                    this.pocketLabelUserdomain.ForeColor = SystemColors.ControlText;
                }

                // The password is tested without trimming, so a password of only spaces is
                // accepted.
                if (this.textBoxExPassword.Text.Length == 0)
                {
                    validationFails = true;
                    this.pocketLabelPassword.ForeColor = Color.Red;
                }
                else
                {
                    this.pocketLabelPassword.ForeColor = SystemColors.ControlText;
                }
            }
            else
            {
                this.pocketLabelUsername.ForeColor = SystemColors.ControlText;
                this.pocketLabelUserdomain.ForeColor = SystemColors.ControlText;
                this.pocketLabelPassword.ForeColor = SystemColors.ControlText;
            }

            if (validationFails)
            {
                return;
            }

            // A null printer field means the form was opened to add a printer; otherwise the edit
            // is reported as an update, and nothing is raised if no handler is attached.
            if (this.printer == null)
            {
                if (this.AddPrinter != null)
                {
                    this.AddPrinter(this, new GenericEventArgs<Printer>(this.CreatePrinterParameters()));
                }
            }
            else
            {
                if (this.UpdatePrinter != null)
                {
                    this.UpdatePrinter(this, new GenericEventArgs<Printer>(this.CreatePrinterParameters()));
                }
            }
        }

        /// <summary>
        /// Sends the current, unvalidated settings, so a test page can be printed with edits that
        /// have not been saved.
        /// </summary>
        private void pocketButtonPrintTestPage_Click(object sender, EventArgs e)
        {
            if (this.PrintPage != null)
            {
                this.PrintPage(this, new GenericEventArgs<Printer>(this.CreatePrinterParameters()));
            }
        }

        /// <summary>
        /// Skips validation and sends a Printer rebuilt from the controls, not the stored printer
        /// field, so handlers must identify the printer from these values.
        /// </summary>
        private void pocketButtonDelete_Click(object sender, EventArgs e)
        {
            if (this.DeletePrinter != null)
            {
                this.DeletePrinter(this, new GenericEventArgs<Printer>(this.CreatePrinterParameters()));
            }
        }
    }
}
