/*
 * Shows the details of one wireless network and lets the user either connect to it or forget it
 * through a single button. The Authentication, Encryption and IsPreferred setters store into
 * private fields and call UpdateView only when the value changes; UpdateView then rewrites the
 * authentication and cipher labels, the header and the button caption together. The other
 * properties read and write their controls directly. The password box starts masked and is toggled
 * by a link label whose text holds the current state. Tapping the box clears the result message
 * and opens the on-screen keyboard, and Return closes it.
 */
using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using NativeWifi;

using Wlan = NativeWifi.Wlan;


namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class ConnectWirelessNetworkView : PocketView, IConnectWirelessNetworkView
    {

        /// <summary>
        /// Backing fields start at their type defaults, and the constructor does not call
        /// UpdateView. So the designer texts stay on screen until one of the three setters receives
        /// a different value. For example, setting IsPreferred = false on a new view changes
        /// nothing, because false equals the field's default.
        /// </summary>
        private Wlan.Dot11AuthAlgorithm authentication;
        private Wlan.Dot11CipherAlgorithm encryption;
        private bool isPreferred; 

        /// <summary>
        /// Both events are raised with EventArgs.Empty, so handlers get the network name, password
        /// and the other values only through this view's properties.
        /// </summary>
        public event EventHandler ConnectNetwork;
        public event EventHandler ForgetNetwork;

        public ConnectWirelessNetworkView()
        {
            InitializeComponent();

            // Puts the link text at Strings.ShowPassword, which linkLabelShowPassword_Click reads
            // to choose the next state, and makes the box start masked.
            this.HidePassword();
            this.linkLabelShowPassword.Font = PocketIq2Style.CaptionFont;
        }

        /// <summary>
        /// Recomputes all three displays each time, so a change to any one of the backing fields
        /// also refreshes the other two. An unlisted authentication algorithm shows
        /// Strings.NotSupported.
        /// </summary>
        private void UpdateView()
        {

            // 802.11 authentication algorithm
            switch (this.authentication)
            {
                case Wlan.Dot11AuthAlgorithm.Open80211:
                    this.pocketLabelAuthentication.Text = "Open"; break;
                case Wlan.Dot11AuthAlgorithm.SharedKey:
                    this.pocketLabelAuthentication.Text = "Shared"; break;
                case Wlan.Dot11AuthAlgorithm.WPA2PSK:
                    this.pocketLabelAuthentication.Text = "WPA2-PSK"; break;
                case Wlan.Dot11AuthAlgorithm.WPAPSK:
                    this.pocketLabelAuthentication.Text = "WPA-PSK"; break;
                default:
                    this.pocketLabelAuthentication.Text = Strings.NotSupported; break;
            }

            // 802.11 network security settings
            switch (this.encryption)
            {
                case Wlan.Dot11CipherAlgorithm.CCMP:
                    this.pocketLabelSecurity.Text = "AES"; break;
                case Wlan.Dot11CipherAlgorithm.TKIP:
                    this.pocketLabelSecurity.Text = "TKIP"; break;
                case Wlan.Dot11CipherAlgorithm.WEP:
                    this.pocketLabelSecurity.Text = "WEP"; break;
                // None and any unlisted cipher both show Strings.None.
                case Wlan.Dot11CipherAlgorithm.None:
                default:
                    this.pocketLabelSecurity.Text = Strings.None; break;
            }

            if (this.isPreferred)
            {
                this.pocketHeader1.Text = Strings.NetworkProperties;
                this.pocketButtonConnectOrForget.Text = Strings.Forget;
            }
            else
            {
                this.pocketHeader1.Text = Strings.ConnectNetwork;
                this.pocketButtonConnectOrForget.Text = Strings.Connect;
            }
        }

        private void ShowPassword()
        {
            this.linkLabelShowPassword.Text = Strings.HidePassword;
            // A PasswordChar of (char)0 turns masking off, so the typed text shows as entered.
            this.textBoxPassword.PasswordChar = (char)0;
        }

        private void HidePassword()
        {
            this.linkLabelShowPassword.Text = Strings.ShowPassword;
            this.textBoxPassword.PasswordChar = '*';
        }


        #region User Interactions

        private void pocketButtonConnectOrForget_Click(object sender, EventArgs e)
        {
            // Decides which event to raise from the same flag that UpdateView used for the button
            // caption. If no handler is attached, the click does nothing.
            if (this.IsPreferred)
            {
                if (this.ForgetNetwork != null)
                    this.ForgetNetwork(this, EventArgs.Empty);
            }
            else
            {
                if (this.ConnectNetwork != null)
                    this.ConnectNetwork(this, EventArgs.Empty);
            }

        }

        private void linkLabelShowPassword_Click(object sender, EventArgs e)
        {
            // The link's own text is the toggle state: Strings.ShowPassword means the box is
            // masked now, so a click unmasks it and the text becomes Strings.HidePassword.
            if (this.linkLabelShowPassword.Text == Strings.ShowPassword)
            {
                this.ShowPassword();
            }
            else
            {
                this.HidePassword();
            }
        }

        private void textBoxExPassword_Click(object sender, EventArgs e)
        {
            // Clears the previous connection message as soon as the user starts editing the
            // password again.
            this.pocketLabelConnectResult.Text = String.Empty;
            // Opens the keyboard for the control that raised the click, which is the password box.
            this.pocketKeyboard1.Show((Control)sender);
        }

        private void textBoxExPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Return only closes the keyboard; it does not raise ConnectNetwork.
            if (e.KeyCode == Keys.Return)
            {
                this.pocketKeyboard1.Hide();
            }
        }
        #endregion

        #region IConnectWirelessNetworkView Members

        public string NetworkName
        {
            get
            {
                return this.pocketLabelNetworkName.Text;
            }
            set
            {
                this.pocketLabelNetworkName.Text = value;
            }
        }

        public Wlan.Dot11AuthAlgorithm Authentication
        {
            get
            {
                return this.authentication;
            }
            set
            {
                // The equality check skips the redraw when the value is unchanged, so repeated
                // assignments cost nothing.
                if (this.authentication != value)
                {
                    this.authentication = value;
                    this.UpdateView();
                }
            }
        }

        public Wlan.Dot11CipherAlgorithm Encryption
        {
            get
            {
                return this.encryption;
            }
            set
            {
                if (this.encryption != value)
                {
                    this.encryption = value;
                    this.UpdateView();
                }
            }
        }

        public string IPAddress
        {
            get
            {
                return this.pocketLabelIPAddress.Text;
            }
            set
            {
                this.pocketLabelIPAddress.Text = value;
            }
        }

        /// <summary>
        /// The getter reads only the value label, while the setter shows or hides the header label
        /// with it.
        /// </summary>
        public bool IPAddressVisible
        {
            get
            {
                return this.pocketLabelIPAddress.Visible;
            }
            set
            {
                this.pocketLabelIPAddressHeader.Visible = value;
                this.pocketLabelIPAddress.Visible = value;
            }
        }

        public string Password
        {
            get
            {
                return this.textBoxPassword.Text;
            }
            set
            {
                this.textBoxPassword.Text = value;
            }
        }

        /// <summary>
        /// Shows or hides the caption, the box and the show/hide link together; the getter reports
        /// the box alone.
        /// </summary>
        public bool PasswordVisible
        {
            get
            {
                return this.textBoxPassword.Visible;
            }
            set
            {
                this.pocketLabelPassword.Visible = value;
                this.textBoxPassword.Visible = value;
                this.linkLabelShowPassword.Visible = value;
            }
        }

        public string ConnectionResult
        {
            get
            {
                return this.pocketLabelConnectResult.Text;
            }
            set
            {
                this.pocketLabelConnectResult.Text = value;
            }
        }

        public bool IsPreferred
        {
            get
            {
                return this.isPreferred;
            }
            set
            {
                // The header and button caption switch between properties/forget and connect only
                // through this change.
                if (this.isPreferred != value)
                {
                    this.isPreferred = value;
                    this.UpdateView();
                }
            }
        }

        #endregion
    }
}
