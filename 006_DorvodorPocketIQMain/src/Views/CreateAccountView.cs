/*
 * Collects the details for a new account and exposes each field as a property, raising
 * CountrySelected, CreateAccount and Login for whatever listens to the view. UpdateView derives
 * the postal-code label, the country busy indicator and the visibility of the address and
 * organization-reference fields from three inputs: the selected country, updatingCountries and the
 * Yes radio button. It runs on activation, on a committed country choice, on a change of that
 * radio button and whenever UpdatingCountries actually changes. Tapping a text box opens
 * pocketKeyboard1 for it, Enter moves the keyboard along a fixed chain of fields, and a combo box
 * gaining focus hides the keyboard. The password tooltip closes when a text box or the panel is
 * tapped and when the view is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class CreateAccountView : PocketView, ICreateAccountView
    {
        /// <summary>
        /// Ten seconds, in milliseconds, passed as the display duration when the password tooltip
        /// is shown.
        /// </summary>
        private const int ToolTipDuration = 10 * 1000;

        /// <summary>
        /// Backing field for UpdatingCountries; UpdateView reads it to disable and hide the country
        /// combo box and to run the busy animation.
        /// </summary>
        private bool updatingCountries;
        /// <summary>
        /// Kept separately because the label gets a colon appended, so the getter returns the raw
        /// text rather than the label's.
        /// </summary>
        private string regionDescription;
        /// <summary>
        /// Built in the constructor rather than by the designer, and its title is set only once
        /// there.
        /// </summary>
        private PocketToolTip pocketToolTipPasswordRequirements;

        public event EventHandler CountrySelected;
        public event EventHandler CreateAccount;
        public event EventHandler Login;

        public CreateAccountView()
        {
            InitializeComponent();

            pocketToolTipPasswordRequirements = new PocketToolTip();
            pocketToolTipPasswordRequirements.Title = Strings.PasswordRequirements;
        }

        #region Public Properties

        /// <summary>
        /// The state is read from the Yes button alone; the setter writes both buttons so they
        /// always hold opposite values.
        /// </summary>
        public bool HasOrgReference
        {
            get { return pocketRadioButtonOrgReferenceYes.Checked; }
            set
            {
                pocketRadioButtonOrgReferenceNo.Checked = !value;
                pocketRadioButtonOrgReferenceYes.Checked = value;
            }
        }

        public bool UpdatingCountries
        {
            get
            {
                return updatingCountries;
            }

            set
            {
                // The guard skips a redundant UpdateView, which would otherwise start or stop the
                // busy animation again when the value has not changed.
                if (updatingCountries != value)
                {
                    updatingCountries = value;
                    UpdateView();
                }
            }
        }

        public CountrySelection[] Countries
        {
            get
            {
                // The as cast yields null when the data source was never set or holds some other
                // type, such as after ShowCountries filled Items directly.
                return pocketComboBoxCountries.DataSource as CountrySelection[];
            }

            set
            {
                pocketComboBoxCountries.DataSource = value;
            }
        }

        public string Username
        {
            get
            {
                return textBoxUsername.Text;
            }

            set
            {
                textBoxUsername.Text = value;
            }
        }

        public string Password1
        {
            get
            {
                return textBoxPassword1.Text;
            }

            set
            {
                textBoxPassword1.Text = value;
            }
        }

        public string Password2
        {
            get
            {
                return textBoxPassword2.Text;
            }

            set
            {
                textBoxPassword2.Text = value;
            }
        }

        public string FullName
        {
            get
            {
                return textBoxFullName.Text;
            }

            set
            {
                textBoxFullName.Text = value;
            }
        }

        public string Address1
        {
            get
            {
                return textBoxAddress1.Text;
            }

            set
            {
                textBoxAddress1.Text = value;
            }
        }

        public string Address2
        {
            get
            {
                return textBoxAddress2.Text;
            }

            set
            {
                textBoxAddress2.Text = value;
            }
        }

        public string City
        {
            get
            {
                return textBoxCity.Text;
            }

            set
            {
                textBoxCity.Text = value;
            }
        }

        public SO_Region Region
        {
            get
            {
                if (pocketComboBoxRegions.SelectedItem != null)
                {
                    // The cast relies on ShowRegions storing an SO_Region in each item's Tag.
                    return (SO_Region)pocketComboBoxRegions.SelectedItem.Tag;
                }

                return null;
            }

            set
            {
                if (value == null)
                {
                    pocketComboBoxRegions.SelectedItem = null;
                }
                else
                {
                    // Items are matched by RegionCode rather than by reference, so an equal region
                    // from elsewhere selects the listed item. With no match SingleOrDefault gives
                    // null and clears the selection; two items with the same code make it throw.
                    pocketComboBoxRegions.SelectedItem = (PocketListItem)pocketComboBoxRegions.Items.SingleOrDefault(i => ((SO_Region)i.Tag).RegionCode == value.RegionCode);
                }
            }
        }

        public string RegionDescription
        {
            get
            {
                return regionDescription;
            }

            set
            {
                regionDescription = value;
                // For example, "State" is shown as "State:".
                pocketLabelRegion.Text = string.Format("{0}:", value);
            }
        }

        public string PostalCode
        {
            get
            {
                return textBoxPostalCode.Text;
            }

            set
            {
                textBoxPostalCode.Text = value;
            }
        }

        public SO_Country Country
        {
            get
            {
                if (pocketComboBoxCountries.SelectedItem != null)
                {
                    return (SO_Country)pocketComboBoxCountries.SelectedItem.Tag;
                }

                return null;
            }

            set
            {
                if (value == null)
                {
                    pocketComboBoxCountries.SelectedItem = null;
                }
                else
                {
                    // Matching by CountryCode follows the same rules as Region: null selection
                    // when nothing matches, an exception when two items share a code.
                    pocketComboBoxCountries.SelectedItem = (PocketListItem)pocketComboBoxCountries.Items.SingleOrDefault(i => ((SO_Country)i.Tag).CountryCode == value.CountryCode);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return textBoxCompanyName.Text;
            }

            set
            {
                textBoxCompanyName.Text = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return textBoxPhone.Text;
            }

            set
            {
                textBoxPhone.Text = value;
            }
        }

        public string Email
        {
            get
            {
                return textBoxEmail.Text;
            }

            set
            {
                textBoxEmail.Text = value;
            }
        }

        public string OrgReference
        {
            get
            {
                return textBoxOrgReference.Text;
            }

            set
            {
                textBoxOrgReference.Text = value;
            }
        }

        #endregion Public Properties

        #region Public methods

        public override void OnActivated()
        {
            base.OnActivated();

            // Brings visibility and labels in line with the current state before the view is
            // shown.
            UpdateView();

            // Scrolls the long form back to the top on every activation.
            panelUserInfo.AutoScrollPosition = Point.Empty;

            // The focus call is queued to a pool thread and marshalled back through
            // RootWorkItem.Invoke, so it runs on the UI thread after OnActivated has returned.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                RootWorkItem.Invoke(new Action(() =>
                {
                    textBoxUsername.Focus();
                }));
            });
        }

        public override void OnDeactivated()
        {
            // Hidden first so the tooltip does not stay on screen over whatever view replaces this
            // one.
            pocketToolTipPasswordRequirements.Hide();

            // Moves focus to the view itself, away from any text box that had it.
            Focus();

            base.OnDeactivated();
        }

        /// <summary>
        /// Rebuilds the list from scratch between BeginUpdate and EndUpdate; each item's Tag
        /// carries its SO_Country, which the Country getter casts back. An empty list leaves the
        /// combo box empty.
        /// </summary>
        public void ShowCountries(List<SO_Country> countries)
        {
            pocketComboBoxCountries.BeginUpdate();

            pocketComboBoxCountries.Items.Clear();

            foreach (SO_Country country in countries)
            {
                var item = new PocketListItem(country.Country)
                {
                    Tag = country
                };

                pocketComboBoxCountries.Items.Add(item);
            }

            pocketComboBoxCountries.EndUpdate();
        }

        /// <summary>
        /// Same pattern as ShowCountries; the Tag holds the SO_Region that the Region getter reads.
        /// </summary>
        public void ShowRegions(List<SO_Region> regions)
        {
            pocketComboBoxRegions.BeginUpdate();

            pocketComboBoxRegions.Items.Clear();

            foreach (SO_Region region in regions)
            {
                var item = new PocketListItem(region.Region)
                {
                    Tag = region
                };

                pocketComboBoxRegions.Items.Add(item);
            }

            pocketComboBoxRegions.EndUpdate();
        }

        #endregion Public methods

        #region Event handlers

        private void buttonCreateAccount_Click(object sender, EventArgs e)
        {
            // Listeners run while the keyboard is still visible; it is hidden only after they
            // return.
            if (CreateAccount != null)
            {
                CreateAccount(this, EventArgs.Empty);
            }

            pocketKeyboard1.Hide();
        }

        private void TextBox_Click(object sender, EventArgs e)
        {
            // Tapping any text box closes the password tooltip before the keyboard opens.
            pocketToolTipPasswordRequirements.Hide();

            // The cast assumes every control wired to this handler is a TextBoxEx.
            pocketKeyboard1.Show((TextBoxEx)sender);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter walks Username, Password1, Password2, FullName, Email, Phone, then the No
            // radio button; CompanyName leads to the country combo box and Address1, Address2,
            // City to the region combo box. Postal code and organization reference end the chain
            // by hiding the keyboard.
            if (e.KeyCode == Keys.Enter)
            {
                if (sender == textBoxUsername)
                {
                    MoveKeyboardToControl(textBoxPassword1);
                }
                else if (sender == textBoxPassword1)
                {
                    MoveKeyboardToControl(textBoxPassword2);
                }
                else if (sender == textBoxPassword2)
                {
                    MoveKeyboardToControl(textBoxFullName);
                }
                else if (sender == textBoxFullName)
                {
                    MoveKeyboardToControl(textBoxEmail);
                }
                else if (sender == textBoxEmail)
                {
                    MoveKeyboardToControl(textBoxPhone);
                }
                else if (sender == textBoxPhone)
                {
                    MoveKeyboardToControl(pocketRadioButtonOrgReferenceNo);
                }
                else if (sender == textBoxCompanyName)
                {
                    MoveKeyboardToControl(pocketComboBoxCountries);
                }
                else if (sender == textBoxAddress1)
                {
                    MoveKeyboardToControl(textBoxAddress2);
                }
                else if (sender == textBoxAddress2)
                {
                    MoveKeyboardToControl(textBoxCity);
                }
                else if (sender == textBoxCity)
                {
                    MoveKeyboardToControl(pocketComboBoxRegions);
                }
                else if (sender == textBoxPostalCode)
                {
                    pocketKeyboard1.Hide();
                }
                else if (sender == textBoxOrgReference)
                {
                    pocketKeyboard1.Hide();
                }
            }
        }

        private void textBoxPostalCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts letters, digits, space, hyphen and backspace; for example "SW1A 1AA" and
            // "12345-6789" can be typed, while a period is rejected.
            bool result = char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ' || e.KeyChar == '-' || e.KeyChar == (char)Keys.Back;

            // Setting Handled suppresses any rejected character before it reaches the text box.
            e.Handled = !result;
        }

        private void MoveKeyboardToControl(Control control)
        {
            // The control is focused first so the keyboard is shown for the control that now has
            // focus.
            control.Focus();
            pocketKeyboard1.Show(control);
        }

        private void UpdateView()
        {
            // Only the country code "US" selects the zip-code wording; no selected country or any
            // other code gives the postal-code wording.
            bool needsZipCode = Country != null ? Country.CountryCode == "US" : false;

            string postalCodeDescription = needsZipCode ? Strings.ZipCode : Strings.PostalCode;
            pocketLabelPostalCode.Text = string.Format("{0}:", postalCodeDescription);

            // The country list cannot be changed while it is being refreshed.
            pocketComboBoxCountries.Enabled = !updatingCountries;

            pocketBusyAnimationCountry.Visible = updatingCountries;

            pocketLabelUpdatingCountries.Visible = updatingCountries;

            if (updatingCountries)
            {
                pocketBusyAnimationCountry.StartAnimation();
            }
            else
            {
                pocketBusyAnimationCountry.StopAnimation();
            }

            // With Yes checked, the address, company, city, region, postal-code and country fields
            // are hidden and the organization-reference field is shown; with No checked it is the
            // reverse.
            pocketLabelAddress.Visible = !HasOrgReference;
            pocketLabelAddress2.Visible = !HasOrgReference;
            pocketLabelCity.Visible = !HasOrgReference;
            pocketLabelCompanyName.Visible = !HasOrgReference;
            pocketLabelCountry.Visible = !HasOrgReference;
            pocketLabelOrgReference.Visible = HasOrgReference;
            pocketLabelPostalCode.Visible = !HasOrgReference;
            pocketLabelRegion.Visible = !HasOrgReference;
            textBoxAddress1.Visible = !HasOrgReference;
            textBoxAddress2.Visible = !HasOrgReference;
            textBoxCity.Visible = !HasOrgReference;
            textBoxCompanyName.Visible = !HasOrgReference;
            textBoxOrgReference.Visible = HasOrgReference;
            textBoxPostalCode.Visible = !HasOrgReference;
            // The country combo box is also hidden during an update, so only the busy animation
            // and the updating label remain in its place.
            pocketComboBoxCountries.Visible = !HasOrgReference && !updatingCountries;
            pocketComboBoxRegions.Visible = !HasOrgReference;
        }

        private void linkLabelLogin_Click(object sender, EventArgs e)
        {
            if (Login != null)
            {
                Login(this, EventArgs.Empty);
            }
        }

        private void panelUserInfo_Click(object sender, EventArgs e)
        {
            pocketToolTipPasswordRequirements.Hide();
        }

        private void pictureBoxPasswordHelp_Click(object sender, EventArgs e)
        {
            // Anchored to the help icon at offset 0,0 for ToolTipDuration.
            pocketToolTipPasswordRequirements.Show(Strings.PasswordRequirementsDescription, pictureBoxPasswordHelp, 0, 0, ToolTipDuration);
        }

        private void pocketComboBox_GotFocus(object sender, EventArgs e)
        {
            // Combo boxes take no typed input, so the keyboard is hidden when one gains focus.
            pocketKeyboard1.Hide();
        }

        private void pocketComboBoxCountries_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The view is updated before the event is raised, so the postal-code label already
            // matches the new country when listeners run.
            UpdateView();

            if (CountrySelected != null)
            {
                CountrySelected(this, EventArgs.Empty);
            }
        }

        private void pocketRadioButtonOrgReferenceYes_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both checking and unchecking Yes, so the fields toggle in either direction.
            UpdateView();
        }

        #endregion Event handlers
    }
}
