using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Configure TCP/IP settings for a network adapter.
    /// </summary>
    public partial class ConfigureAdapterView : PocketView, IConfigureAdapterView
    {
        /// <summary>
        /// Default label font.
        /// </summary>
        private static Font DefaultLabelFont = PocketIq2Style.DefaultFont;

        /// <summary>
        /// Label font when showing error.
        /// </summary>
        private static Font ErrorLabelFont = PocketIq2Style.DefaultEmphasizedFont;

        /// <summary>
        /// True if wireless.
        /// </summary>
        private bool isWireless;

        /// <summary>
        /// Initializes a new instance of the ConfigureAdapterView class.
        /// </summary>
        public ConfigureAdapterView()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, because the label is only created there.
            this.pocketLabelTitle.Font = PocketIq2Style.HeadingFont;
        }

        /// <summary>
        /// The view has been activated.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            // Error highlighting is cleared only here, so a field marked red by Next stays marked
            // until the view is activated again.
            this.ClearErrorStatus();
            this.UpdateView();
        }

        /// <summary>
        /// The view has been deactivated.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // The keyboard is hidden so it does not remain shown once this view is left.
            this.pocketKeyboard1.Hide();
        }

        /// <summary>
        /// NextRequested event.
        /// </summary>
        public event EventHandler NextRequested;

        /// <summary>
        /// Clears error status.
        /// </summary>
        private void ClearErrorStatus()
        {
            this.pocketLabelIPAddress.Font = DefaultLabelFont;
            this.pocketLabelIPAddress.ForeColor = Color.Black;

            this.pocketLabelMask.Font = DefaultLabelFont;
            this.pocketLabelMask.ForeColor = Color.Black;

            this.pocketLabelGateway.Font = DefaultLabelFont;
            this.pocketLabelGateway.ForeColor = Color.Black;

            this.pocketLabelServer.Font = DefaultLabelFont;
            this.pocketLabelServer.ForeColor = Color.Black;
        }

        /// <summary>
        /// Updates the view based on the state of the model.
        /// </summary>
        private void UpdateView()
        {
            // The address, mask, gateway and DNS fields and their labels appear only in manual
            // mode.
            bool enableControls = this.radioButtonManual.Checked;

            this.pocketIpControlAddress.Visible = enableControls;
            this.pocketIpControlMask.Visible = enableControls;
            this.pocketIpControlGateway.Visible = enableControls;
            this.pocketIpControlServer.Visible = enableControls;

            this.pocketLabelIPAddress.Visible = enableControls;
            this.pocketLabelMask.Visible = enableControls;
            this.pocketLabelGateway.Visible = enableControls;
            this.pocketLabelServer.Visible = enableControls;

            // Choosing automatic discards any manual entries, so switching back to manual starts
            // with empty fields.
            if (this.radioButtonAuto.Checked)
            {
                this.pocketIpControlAddress.Text = null;
                this.pocketIpControlGateway.Text = null;
                this.pocketIpControlMask.Text = null;
                this.pocketIpControlServer.Text = null;
            }

            // A wireless adapter ends the sequence with Done; any other adapter continues with
            // Next.
            if (this.IsWireless)
            {
                this.pocketButtonNext.Text = Strings.Done;
            }
            else
            {
                this.pocketButtonNext.Text = Strings.Next;
            }
        }

        /// <summary>
        /// Next button clicked.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        private void pocketButtonNext_Click(object sender, EventArgs e)
        {
            IPAddress ipaddress = null;
            bool showError = false;

            // In automatic mode nothing is checked and Next always raises NextRequested. In manual
            // mode each field has its own try block, so every bad field is highlighted in one pass
            // rather than stopping at the first.
            if (!this.radioButtonAuto.Checked)
            {
                // Makes sure input IP Addresses are in the proper format.
                try
                {
                    // The address is required: an empty or malformed entry throws and marks the
                    // address label.
                    ipaddress = IPAddress.Parse(this.pocketIpControlAddress.Text);

                    if (ipaddress.Equals(IPAddress.Any))
                    {
                        throw new Exception();
                    }
                }
                catch (System.Exception)
                {
                    showError = true;
                    this.pocketLabelIPAddress.Font = ErrorLabelFont;
                    this.pocketLabelIPAddress.ForeColor = Color.Red;
                }

                try
                {
                    // Mask, gateway and DNS server are optional: empty fields are skipped, and
                    // only text that is present has to parse.
                    if (!string.IsNullOrEmpty(this.pocketIpControlMask.Text))
                    { 
                        ipaddress = IPAddress.Parse(this.pocketIpControlMask.Text);
                    }
                }
                catch (System.Exception)
                {
                    showError = true;
                    this.pocketLabelMask.Font = ErrorLabelFont;
                    this.pocketLabelMask.ForeColor = Color.Red;
                }

                try
                {
                    if (!string.IsNullOrEmpty(this.pocketIpControlGateway.Text))
                    {
                        ipaddress = IPAddress.Parse(this.pocketIpControlGateway.Text);
                    }
                }
                catch (System.Exception)
                {
                    showError = true;
                    this.pocketLabelGateway.Font = ErrorLabelFont;
                    this.pocketLabelGateway.ForeColor = Color.Red;
                }

                try
                {
                    if (!string.IsNullOrEmpty(this.pocketIpControlServer.Text))
                    {
                        ipaddress = IPAddress.Parse(this.pocketIpControlServer.Text);
                    }
                }
                catch (System.Exception)
                {
                    showError = true;
                    this.pocketLabelServer.Font = ErrorLabelFont;
                    this.pocketLabelServer.ForeColor = Color.Red;
                }
            }

            // NextRequested is raised only when every checked field parsed.
            if (showError)
            {
                // If an error occurred, return.
                return;
            }

            if (this.NextRequested != null)
            {
                this.NextRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when a radio button checked state value has been changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Show numeric keyboard.
        /// </summary>
        /// <param name="sender">Control that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void pocketIpControl_Click(object sender, EventArgs e)
        {
            // Sender is whichever of the four address boxes was tapped, so the keyboard attaches
            // to that box.
            this.pocketKeyboard1.Show((Control)sender, KeyboardViewType.Numeric);
        }

        /// <summary>
        /// Handles key up.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void pocketIpControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter closes the keyboard and leaves the focused box as it is.
            if (e.KeyCode == Keys.Enter)
            {
                this.pocketKeyboard1.Hide();
            }
        }

        private void pocketIpControl_FieldChanged(object sender, FieldChangedEventArgs e)
        {
            // Each dotted field holds one octet, so a value above 255 is reported as soon as the
            // field changes. The keyboard is hidden before the message is shown.
            if (e.Value > 255)
            {
                this.pocketKeyboard1.Hide();
                MessageViewHelper.Show(e.Value.ToString() + Strings.IPAddressFieldNotValid, Strings.Error, MessageViewButtons.Ok, MessageViewType.Error);
            }
        }

        /// <summary>
        /// Enable the adapter
        /// </summary>
        public bool IsAdapterEnabled { get; set; }

        /// <summary>
        /// True if wireless.
        /// </summary>
        public bool IsWireless
        {
            get
            {
                return this.isWireless;
            }

            set
            {
                // The view is refreshed only on a real change, which updates the caption of the
                // Next button.
                if (this.isWireless != value)
                {
                    this.isWireless = value;
                    this.UpdateView();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DHCP is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool IsDhcpEnabled
        {
            get 
            {
                return this.radioButtonAuto.Checked;
            }

            set
            {
                // Both buttons are set explicitly so the pair always shows opposite states.
                // Reading the property returns the automatic button's state.
                this.radioButtonAuto.Checked = value;
                this.radioButtonManual.Checked = !value;
            } 
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        public string Address
        {
            get 
            {
                return this.pocketIpControlAddress.Text;
            }
            
            set
            {
                this.pocketIpControlAddress.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        /// <value>The subnet mask.</value>
        public string SubnetMask
        {
            get 
            {
                return this.pocketIpControlMask.Text;
            }
            
            set
            {
                this.pocketIpControlMask.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the gateway.
        /// </summary>
        /// <value>The gateway.</value>
        public string Gateway
        {
            get 
            {
                return this.pocketIpControlGateway.Text;
            }
            
            set
            {
                this.pocketIpControlGateway.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the primary DNS.
        /// </summary>
        /// <value>The primary DNS.</value>
        public string PrimaryDns
        {
            get
            {
                return this.pocketIpControlServer.Text;
            }

            set
            {
                this.pocketIpControlServer.Text = value;
            }
        }
    }
}
