/*
 * Lets the user either bypass the proxy or enter a manual proxy (server, port and optional user
 * name, password and domain), and reports the choice through ProxyConfigured. DisplayProxy clears
 * the controls, loads a WebProxy into them and calls UpdateView, which shows or enables fields
 * from the radio buttons and the authentication check box; the change handlers rerun UpdateView.
 * On OK, ValidateSettings marks failing labels in bold red, then a Uri is built from server and
 * port, and the kept proxy is updated in place or replaced by null for bypass before the event
 * fires. Because the proxy field is shared, the instance passed to DisplayProxy is the one that
 * gets modified.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Controls;

using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class ConfigureProxyView : PocketView, IConfigureProxyView
	{
		#region Private Fields

		/// <summary>
		/// The proxy last shown or built; the OK handler reuses it and creates a new one only when
		/// this is null.
		/// </summary>
		private WebProxy proxy;

		#endregion

		#region Constructor
		public ConfigureProxyView()
		{
			InitializeComponent();
		}
		#endregion

		#region Events

		#region IConfigureProxyView Members

		EventHandler<GenericEventArgs<WebProxy>> eventProxyConfigured;

		public event EventHandler<GenericEventArgs<WebProxy>> ProxyConfigured
		{
			add { eventProxyConfigured += value; }
			remove { eventProxyConfigured -= value; }
		}

		#endregion

		#endregion
		
        #region Private Methods

        /// <summary>
        /// Clears text left from an earlier display and returns the labels that validation can mark
        /// red to the default font and colour. Setting Bypass and unchecking authentication here
        /// may raise the change handlers, which call UpdateView.
        /// </summary>
        private void ResetControls()
        {
            checkBoxAuthentication.Checked = false;

            radioButtonBypass.Checked = true;

            textBoxExDomain.Text = null;
            textBoxExPassword.Text = null;
            textBoxExPort.Text = null;
            textBoxExServer.Text = null;
            textBoxExUsername.Text = null;

            pocketLabelServer.Font = DefaultLabelFont;
            pocketLabelServer.ForeColor = SystemColors.ControlText;

            pocketLabelPort.Font = DefaultLabelFont;
            pocketLabelPort.ForeColor = SystemColors.ControlText;

            pocketLabelUsername.Font = DefaultLabelFont;
            pocketLabelUsername.ForeColor = SystemColors.ControlText;

            pocketLabelPassword.Font = DefaultLabelFont;
            pocketLabelPassword.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Manual mode decides visibility of every proxy field, while the authentication box
        /// separately decides whether the credential fields are enabled, even when they are hidden.
        /// </summary>
        private void UpdateView(WebProxy proxy)
        {
            pocketLabelServer.Visible = radioButtonManual.Checked;
            textBoxExServer.Visible = radioButtonManual.Checked;

            pocketLabelPort.Visible = radioButtonManual.Checked;
            textBoxExPort.Visible = radioButtonManual.Checked;

            pocketLabelUsername.Visible = radioButtonManual.Checked;
            textBoxExUsername.Visible = radioButtonManual.Checked;

            pocketLabelPassword.Visible = radioButtonManual.Checked;
            textBoxExPassword.Visible = radioButtonManual.Checked;

            checkBoxAuthentication.Visible = radioButtonManual.Checked;

            pocketLabelDomain.Visible = radioButtonManual.Checked;
            textBoxExDomain.Visible = radioButtonManual.Checked;

            pocketLabelDomain.Enabled = checkBoxAuthentication.Checked;
            pocketLabelPassword.Enabled = checkBoxAuthentication.Checked;
            pocketLabelUsername.Enabled = checkBoxAuthentication.Checked;

            textBoxExDomain.Enabled = checkBoxAuthentication.Checked;
            textBoxExPassword.Enabled = checkBoxAuthentication.Checked;
            textBoxExUsername.Enabled = checkBoxAuthentication.Checked;
        }

        /// <summary>
        /// Every check runs instead of stopping at the first failure, so all bad fields are marked
        /// at once. In bypass mode nothing is checked and the result is true.
        /// </summary>
        private bool ValidateSettings()
        {
            bool isValidated = true;

            int port = 0;

            if (radioButtonManual.Checked == true)
            {
                if (textBoxExServer.Text.Length == 0)
                {
                    isValidated = false;

                    pocketLabelServer.Font = ErrorLabelFont;
                    pocketLabelServer.ForeColor = Color.Red;
                }

                // The port must parse as an integer through ParseHelper; the parsed value itself
                // is not used afterwards.
                if (!ParseHelper.TryParse(textBoxExPort.Text, out port))
                {
                    isValidated = false;

                    pocketLabelPort.Font = ErrorLabelFont;
                    pocketLabelPort.ForeColor = Color.Red;
                }

                if (checkBoxAuthentication.Checked == true)
                {
                    if (textBoxExUsername.Text.Length == 0)
                    {
                        isValidated = false;

                        pocketLabelUsername.Font = ErrorLabelFont;
                        pocketLabelUsername.ForeColor = Color.Red;
                    }

                    if (textBoxExPassword.Text.Length == 0)
                    {
                        isValidated = false;

                        pocketLabelPassword.Font = ErrorLabelFont;
                        pocketLabelPassword.ForeColor = Color.Red;
                    }
                }
            }

            return isValidated;
        }

        #endregion

        #region Control Events

        private void pocketButtonOk_Click(object sender, EventArgs e)
        {
            if (ValidateSettings())
            {
                // With no subscribers nothing happens, and the proxy field is not updated either.
                if (eventProxyConfigured != null)
                {
                    if (radioButtonManual.Checked == true)
                    {
                        string server = textBoxExServer.Text;

                        // Adds the Strings.Http prefix when the typed server lacks it, ignoring
                        // case; for example server "proxy.local" and port "8080" become the
                        // prefix, then "proxy.local:8080".
                        if (!server.StartsWith(Strings.Http, StringComparison.CurrentCultureIgnoreCase))
                        {
                            server = Strings.Http + textBoxExServer.Text;
                        }

                        Uri address;
                        try
                        {
                            // A Uri that cannot be parsed marks both server and port labels and
                            // returns without raising the event.
                            address = new Uri(server + ":" + textBoxExPort.Text);
                        }
                        catch (UriFormatException)
                        {
                            pocketLabelServer.Font = ErrorLabelFont;
                            pocketLabelServer.ForeColor = Color.Red;
                            pocketLabelPort.Font = ErrorLabelFont;
                            pocketLabelPort.ForeColor = Color.Red;
                            return;
                        }

                        if (proxy == null)
                        {
                            proxy = new System.Net.WebProxy();
                        }

                        // Address and credentials are overwritten every time, so credentials set
                        // earlier are cleared when authentication is unchecked.
                        proxy.Address = address;

                        if (checkBoxAuthentication.Checked)
                        {
                            proxy.Credentials = new NetworkCredential(textBoxExUsername.Text, textBoxExPassword.Text, textBoxExDomain.Text);
                        }
                        else
                        {
                            proxy.Credentials = null;
                        }
                    }
                    else
                    {
                        // Bypass is reported to subscribers as a null proxy.
                        proxy = null;
                    }

                    eventProxyConfigured(this, new GenericEventArgs<WebProxy>(proxy));
                }
            }
        }

        /// <summary>
        /// Backspace and Enter pass through; any other key that Char.IsNumber rejects is swallowed
        /// by setting Handled.
        /// </summary>
        private void textBoxExPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\b':
                case '\r':
                    break;
                default:
                    if (!Char.IsNumber(e.KeyChar))
                    {
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateView(proxy);
        }

        private void checkBoxAuthentication_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateView(proxy);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hides the on-screen keyboard so it does not stay open after the view is deactivated.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();
            pocketKeyboard1.Hide();
        }

        /// <summary>
        /// Manual mode is chosen only when the proxy has a non-empty host. The server box shows
        /// only the host, for example "proxy" for an address on port 8080, so the OK handler adds
        /// the prefix again. The authentication box is checked for any credentials, but the text
        /// fields are filled only for a NetworkCredential.
        /// </summary>
        public void DisplayProxy(WebProxy proxy)
        {
            ResetControls();

            this.proxy = proxy;

            if (this.proxy != null)
            {
                string host = proxy.Address != null ? proxy.Address.Host : null;
                string port = proxy.Address != null ? proxy.Address.Port.ToString() : null;

                bool hasCredentials = proxy.Credentials != null;
                NetworkCredential nc = hasCredentials ? proxy.Credentials as NetworkCredential : null;

                radioButtonManual.Checked = !String.IsNullOrEmpty(host);

                textBoxExPort.Text = port;
                textBoxExServer.Text = host;

                checkBoxAuthentication.Checked = hasCredentials;
                textBoxExDomain.Text = nc != null ? nc.Domain : null;
                textBoxExPassword.Text = nc != null ? nc.Password : null;
                textBoxExUsername.Text = nc != null ? nc.UserName : null;
            }

            // Runs unconditionally, because with a null proxy the assignments above may not change
            // any check state and so may not trigger the handlers.
            UpdateView(this.proxy);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The port box opens the numeric keyboard; every other box opens the alphabetic one.
        /// </summary>
        private void textBoxEx_Click(object sender, EventArgs e)
        {
            TextBoxEx txtBox = (TextBoxEx)sender;

            if (txtBox == textBoxExPort)
            {
                pocketKeyboard1.Show(txtBox, KeyboardViewType.Numeric);
            }
            else
            {
                pocketKeyboard1.Show(txtBox, KeyboardViewType.Alpha);
            }
        }

        /// <summary>
        /// Enter closes the on-screen keyboard.
        /// </summary>
        private void textBoxEx_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                pocketKeyboard1.Hide();
            }
        }

        #endregion
    }
}
