/*
 * Shows a read-only account screen with user and company details. Each IAccountDetailsView string
 * property is backed directly by the Text of one label created in InitializeComponent, so setting
 * a property changes what is shown and reading it returns the label's current text. The
 * constructor replaces a few designer settings. Activation scrolls the details panel back to its
 * top.
 */
using System.Drawing;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class AccountDetailsView : Dorvodor.PocketIQ.Controls.PocketView, IAccountDetailsView
    {
        public AccountDetailsView()
        {
            // Must run before the lines below, because the labels they change are only created
            // here.
            InitializeComponent();
            // The two section titles get the shared emphasized font from code rather than the one
            // loaded from the designer resources.
            pocketLabelUserDetails.Font = PocketIq2Style.DefaultEmphasizedFont;
            pocketLabelCompanyDetails.Font = PocketIq2Style.DefaultEmphasizedFont;
            // Replaces the magenta back colour set in InitializeComponent, so at runtime this
            // label shows white rather than magenta.
            labelHereToTriggerScroll.BackColor = Color.White;
        }

        public override void OnActivated()
        {
            // Point.Empty scrolls the panel to its top-left before the base handler runs, so
            // reopening the view after scrolling starts at the top again.
            panelUserInfo.AutoScrollPosition = Point.Empty;
            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            // Moves focus onto the view itself before deactivation is passed on to the base class.
            Focus();
            base.OnDeactivated();
        }

        // IAccountDetailsView
        public string Username
        {
            // Each getter returns the label text as it stands, and each setter assigns the value
            // unchanged, with no formatting or null check.
            get { return pocketLabelUsername.Text; }
            set
            {
                pocketLabelUsername.Text = value;
            }
        }

        public string FullName
        {
            get { return pocketLabelFullName.Text; }
            set
            {
                pocketLabelFullName.Text = value;
            }
        }

        public string Address1
        {
            get { return pocketLabelAddress.Text; }
            set
            {
                pocketLabelAddress.Text = value;
            }
        }

        public string Address2
        {
            get { return pocketLabelAddress2.Text; }
            set
            {
                pocketLabelAddress2.Text = value;
            }
        }

        public string City
        {
            get { return pocketLabelCity.Text; }
            set
            {
                pocketLabelCity.Text = value;
            }
        }

        public string Region
        {
            get { return pocketLabelRegion.Text; }
            set
            {
                pocketLabelRegion.Text = value;
            }
        }

        public string PostalCode
        {
            get { return pocketLabelPostalCode.Text; }
            set
            {
                pocketLabelPostalCode.Text = value;
            }
        }

        public string Country
        {
            get { return pocketLabelCountry.Text; }
            set
            {
                pocketLabelCountry.Text = value;
            }
        }

        public string CompanyName
        {
            get { return pocketLabelCompanyName.Text; }
            set
            {
                pocketLabelCompanyName.Text = value;
            }
        }

        public string UserPhone
        {
            get { return pocketLabelUserPhone.Text; }
            set
            {
                pocketLabelUserPhone.Text = value;
            }
        }

        public string Email
        {
            get { return pocketLabelEmail.Text; }
            set
            {
                pocketLabelEmail.Text = value;
            }
        }

        public string OrgReference
        {
            get { return pocketLabelOrgReference.Text; }
            set
            {
                pocketLabelOrgReference.Text = value;
            }
        }

        public string CompanyPhone
        {
            get { return pocketLabelCompanyPhone.Text; }
            set { pocketLabelCompanyPhone.Text = value; }
        }
    }
}
