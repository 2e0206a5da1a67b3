/*
 * Binds a form of two text boxes, a hidden-network check box and two combo boxes to the
 * IAddWirelessNetworkView properties. The presenter fills the combo boxes through
 * DisplayAuthenticationModes and DisplayEncryptionModes, each entry carrying its Wlan enum value
 * in Tag, and reads the choice back through AuthenticationMode and EncryptionMode. Setting either
 * property only finds entries already listed, so the modes must be displayed first. Both text
 * boxes share handlers that open the on-screen keyboard on a click and close it on Enter. The
 * keyboard also closes on Connect and when the view is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using NativeWifi;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Joins a wireless network by hand: name, hidden flag, authentication and encryption modes
    /// and key. Choosing an authentication mode (by the user or through AuthenticationMode)
    /// raises AuthenticationSelected, so the presenter can offer the matching encryption modes.
    /// </summary>
    public class AddWirelessNetworkView : PocketView, IAddWirelessNetworkView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private PocketHeader pocketHeader1;
        private PocketLabel pocketLabelNetworkName;
        private PocketTextBox pocketTextBoxNetworkName;
        private PocketCheckBox pocketCheckBoxHidden;
        private PocketLabel pocketLabelAuthentication;
        private PocketComboBox pocketComboBoxAuthentication;
        private PocketLabel pocketLabelEncryption;
        private PocketComboBox pocketComboBoxEncryption;
        private PocketLabel pocketLabelPassword;
        private PocketTextBox pocketTextBoxPassword;
        private PocketLabel pocketLabelConnectResult;
        private PocketButton pocketButtonConnect;
        /// <summary>
        /// Not added to any Controls collection here; pocketTextBox_Click shows it against
        /// whichever text box was tapped.
        /// </summary>
        private PocketKeyboard pocketKeyboard1;

        public AddWirelessNetworkView()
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

        /// <summary>
        /// The keyboard closes first; Connect is then raised only if something has subscribed.
        /// </summary>
        private void pocketButtonConnect_Click(object sender, EventArgs e)
        {
            pocketKeyboard1.Hide();
            if (Connect != null)
            {
                Connect(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reached only when the user commits a choice; a choice made in code goes through the
        /// AuthenticationMode setter, which raises the same event itself.
        /// </summary>
        private void pocketComboBoxAuthentication_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnAuthenticationSelected();
        }

        private void pocketTextBox_Click(object sender, EventArgs e)
        {
            // Attaches the on-screen keyboard to whichever box raised the click.
            pocketKeyboard1.Show((Control)sender);
        }

        /// <summary>
        /// Enter only closes the keyboard; every other key goes on to the box as normal.
        /// </summary>
        private void pocketTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pocketKeyboard1.Hide();
            }
        }

        private void OnAuthenticationSelected()
        {
            if (AuthenticationSelected != null)
            {
                AuthenticationSelected(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IAddWirelessNetworkView Members

        public event EventHandler AuthenticationSelected;

        public event EventHandler Connect;

        /// <summary>
        /// Writes the same label as DisplayConnectResult, shown in red under the password box.
        /// </summary>
        public string ConnectionResult
        {
            get { return pocketLabelConnectResult.Text; }
            set { pocketLabelConnectResult.Text = value; }
        }

        public string NetworkName
        {
            get { return pocketTextBoxNetworkName.Text; }
            set { pocketTextBoxNetworkName.Text = value; }
        }

        public string Password
        {
            get { return pocketTextBoxPassword.Text; }
            set { pocketTextBoxPassword.Text = value; }
        }

        /// <summary>
        /// With nothing selected (an empty list, or a SelectTag that found no match and set index
        /// -1) this reads IEEE80211_Open.
        /// </summary>
        public Wlan.Dot11AuthAlgorithm AuthenticationMode
        {
            get
            {
                PocketListItem item = pocketComboBoxAuthentication.SelectedItem;
                return (item != null) ? (Wlan.Dot11AuthAlgorithm)item.Tag : Wlan.Dot11AuthAlgorithm.IEEE80211_Open;
            }
            // Raises AuthenticationSelected even when the value matched no entry, so the presenter
            // reloads encryption modes after every assignment.
            set
            {
                SelectTag(pocketComboBoxAuthentication, value);
                OnAuthenticationSelected();
            }
        }

        /// <summary>
        /// With nothing selected this reads None, the mode listed as "Disabled".
        /// </summary>
        public Wlan.Dot11CipherAlgorithm EncryptionMode
        {
            get
            {
                PocketListItem item = pocketComboBoxEncryption.SelectedItem;
                return (item != null) ? (Wlan.Dot11CipherAlgorithm)item.Tag : Wlan.Dot11CipherAlgorithm.None;
            }
            // Unlike AuthenticationMode, setting this raises no event.
            set { SelectTag(pocketComboBoxEncryption, value); }
        }

        public bool Hidden
        {
            get { return pocketCheckBoxHidden.Checked; }
            set { pocketCheckBoxHidden.Checked = value; }
        }

        /// <summary>
        /// Replaces all entries in the order given; one entry is added per mode, duplicates
        /// included.
        /// </summary>
        public void DisplayAuthenticationModes(IEnumerable<Wlan.Dot11AuthAlgorithm> modes)
        {
            pocketComboBoxAuthentication.BeginUpdate();
            pocketComboBoxAuthentication.Items.Clear();
            foreach (Wlan.Dot11AuthAlgorithm mode in modes)
            {
                PocketListItem item = new PocketListItem(GetText(mode));
                item.Tag = mode;
                pocketComboBoxAuthentication.Items.Add(item);
            }
            pocketComboBoxAuthentication.EndUpdate();
        }

        public void DisplayEncryptionModes(IEnumerable<Wlan.Dot11CipherAlgorithm> modes)
        {
            pocketComboBoxEncryption.BeginUpdate();
            pocketComboBoxEncryption.Items.Clear();
            foreach (Wlan.Dot11CipherAlgorithm mode in modes)
            {
                PocketListItem item = new PocketListItem(GetText(mode));
                item.Tag = mode;
                pocketComboBoxEncryption.Items.Add(item);
            }
            pocketComboBoxEncryption.EndUpdate();
        }

        public void DisplayConnectResult(string message)
        {
            pocketLabelConnectResult.Text = message;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Selects the entry whose Tag equals the value; none when no entry matches.
        /// </summary>
        private static void SelectTag(PocketComboBox comboBox, object value)
        {
            // Starts at -1, so a value with no matching Tag leaves the box with no selection.
            int index = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Equals on the boxed enum matches only a Tag of the same enum type and value;
                // with duplicates the first entry wins.
                if (value.Equals(comboBox.Items[i].Tag))
                {
                    index = i;
                    break;
                }
            }
            comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Friendly labels for six modes; any other value shows its enum member name.
        /// </summary>
        private static string GetText(Wlan.Dot11AuthAlgorithm mode)
        {
            switch (mode)
            {
                case Wlan.Dot11AuthAlgorithm.IEEE80211_Open: return "Open";
                case Wlan.Dot11AuthAlgorithm.IEEE80211_SharedKey: return "Shared";
                case Wlan.Dot11AuthAlgorithm.WPA: return "WPA";
                case Wlan.Dot11AuthAlgorithm.WPA_PSK: return "WPA-PSK";
                case Wlan.Dot11AuthAlgorithm.WPA2: return "WPA2";
                case Wlan.Dot11AuthAlgorithm.RSNA_PSK: return "WPA2-PSK";
                default: return mode.ToString();
            }
        }

        /// <summary>
        /// CCMP is labelled AES and None is labelled Disabled; any other cipher shows its enum
        /// member name.
        /// </summary>
        private static string GetText(Wlan.Dot11CipherAlgorithm mode)
        {
            switch (mode)
            {
                case Wlan.Dot11CipherAlgorithm.None: return "Disabled";
                case Wlan.Dot11CipherAlgorithm.CCMP: return "AES";
                default: return mode.ToString();
            }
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
        /// Designer layout for a 720-wide view: the header is docked on top and panel1 fills the
        /// rest with the fields stacked at x 40. The Connect button is anchored to the bottom, left
        /// and right, so it stretches with the width. The password box masks input with '*'. Both
        /// text boxes are wired to the same Click and KeyUp handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelNetworkName = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketTextBoxNetworkName = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketCheckBoxHidden = new Dorvodor.PocketIQ.Controls.PocketCheckBox();
            this.pocketLabelAuthentication = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketComboBoxAuthentication = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketLabelEncryption = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketComboBoxEncryption = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketLabelPassword = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketTextBoxPassword = new Dorvodor.PocketIQ.Controls.PocketTextBox();
            this.pocketLabelConnectResult = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketButtonConnect = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketKeyboard1 = new Dorvodor.PocketIQ.Controls.PocketKeyboard();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelNetworkName);
            this.panel1.Controls.Add(this.pocketTextBoxNetworkName);
            this.panel1.Controls.Add(this.pocketCheckBoxHidden);
            this.panel1.Controls.Add(this.pocketLabelAuthentication);
            this.panel1.Controls.Add(this.pocketComboBoxAuthentication);
            this.panel1.Controls.Add(this.pocketLabelEncryption);
            this.panel1.Controls.Add(this.pocketComboBoxEncryption);
            this.panel1.Controls.Add(this.pocketLabelPassword);
            this.panel1.Controls.Add(this.pocketTextBoxPassword);
            this.panel1.Controls.Add(this.pocketLabelConnectResult);
            this.panel1.Controls.Add(this.pocketButtonConnect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketLabelNetworkName
            // 
            this.pocketLabelNetworkName.Location = new System.Drawing.Point(40, 20);
            this.pocketLabelNetworkName.Name = "pocketLabelNetworkName";
            this.pocketLabelNetworkName.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelNetworkName.Text = "Network name";
            // 
            // pocketTextBoxNetworkName
            // 
            this.pocketTextBoxNetworkName.Location = new System.Drawing.Point(40, 70);
            this.pocketTextBoxNetworkName.Name = "pocketTextBoxNetworkName";
            this.pocketTextBoxNetworkName.Size = new System.Drawing.Size(640, 45);
            this.pocketTextBoxNetworkName.TabIndex = 0;
            this.pocketTextBoxNetworkName.Click += new System.EventHandler(this.pocketTextBox_Click);
            this.pocketTextBoxNetworkName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketTextBox_KeyUp);
            // 
            // pocketCheckBoxHidden
            // 
            this.pocketCheckBoxHidden.Location = new System.Drawing.Point(40, 130);
            this.pocketCheckBoxHidden.Name = "pocketCheckBoxHidden";
            this.pocketCheckBoxHidden.Size = new System.Drawing.Size(640, 60);
            this.pocketCheckBoxHidden.TabIndex = 1;
            this.pocketCheckBoxHidden.Text = "Hidden network";
            // 
            // pocketLabelAuthentication
            // 
            this.pocketLabelAuthentication.Location = new System.Drawing.Point(40, 210);
            this.pocketLabelAuthentication.Name = "pocketLabelAuthentication";
            this.pocketLabelAuthentication.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelAuthentication.Text = "Authentication";
            // 
            // pocketComboBoxAuthentication
            // 
            this.pocketComboBoxAuthentication.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxAuthentication.Location = new System.Drawing.Point(40, 260);
            this.pocketComboBoxAuthentication.Name = "pocketComboBoxAuthentication";
            this.pocketComboBoxAuthentication.Size = new System.Drawing.Size(640, 60);
            this.pocketComboBoxAuthentication.TabIndex = 2;
            this.pocketComboBoxAuthentication.SelectionChangeCommitted += new System.EventHandler(this.pocketComboBoxAuthentication_SelectionChangeCommitted);
            // 
            // pocketLabelEncryption
            // 
            this.pocketLabelEncryption.Location = new System.Drawing.Point(40, 340);
            this.pocketLabelEncryption.Name = "pocketLabelEncryption";
            this.pocketLabelEncryption.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelEncryption.Text = "Encryption";
            // 
            // pocketComboBoxEncryption
            // 
            this.pocketComboBoxEncryption.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxEncryption.Location = new System.Drawing.Point(40, 390);
            this.pocketComboBoxEncryption.Name = "pocketComboBoxEncryption";
            this.pocketComboBoxEncryption.Size = new System.Drawing.Size(640, 60);
            this.pocketComboBoxEncryption.TabIndex = 3;
            // 
            // pocketLabelPassword
            // 
            this.pocketLabelPassword.Location = new System.Drawing.Point(40, 470);
            this.pocketLabelPassword.Name = "pocketLabelPassword";
            this.pocketLabelPassword.Size = new System.Drawing.Size(640, 45);
            this.pocketLabelPassword.Text = "Password";
            // 
            // pocketTextBoxPassword
            // 
            this.pocketTextBoxPassword.Location = new System.Drawing.Point(40, 520);
            this.pocketTextBoxPassword.Name = "pocketTextBoxPassword";
            this.pocketTextBoxPassword.PasswordChar = '*';
            this.pocketTextBoxPassword.Size = new System.Drawing.Size(640, 45);
            this.pocketTextBoxPassword.TabIndex = 4;
            this.pocketTextBoxPassword.Click += new System.EventHandler(this.pocketTextBox_Click);
            this.pocketTextBoxPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pocketTextBox_KeyUp);
            // 
            // pocketLabelConnectResult
            // 
            this.pocketLabelConnectResult.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelConnectResult.Location = new System.Drawing.Point(40, 590);
            this.pocketLabelConnectResult.Name = "pocketLabelConnectResult";
            this.pocketLabelConnectResult.Size = new System.Drawing.Size(640, 120);
            // 
            // pocketButtonConnect
            // 
            this.pocketButtonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonConnect.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonConnect.Name = "pocketButtonConnect";
            this.pocketButtonConnect.Size = new System.Drawing.Size(700, 100);
            this.pocketButtonConnect.TabIndex = 5;
            this.pocketButtonConnect.Text = "Connect";
            this.pocketButtonConnect.Click += new System.EventHandler(this.pocketButtonConnect_Click);
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Add Wireless Network";
            // 
            // AddWirelessNetworkView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "AddWirelessNetworkView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
