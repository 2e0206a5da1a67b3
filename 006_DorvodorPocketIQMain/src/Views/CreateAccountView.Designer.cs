using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class CreateAccountView
    {
        private IContainer components;
        private PocketHeader pocketHeader;
        private PocketLabel pocketLabelFullName;
        private PocketLabel pocketLabelCompanyName;
        private PocketTextBox textBoxFullName;
        private PocketLabel pocketLabelPhone;
        private PocketTextBox textBoxCompanyName;
        private PocketTextBox textBoxPhone;
        private PocketLabel pocketLabelAddress;
        private PocketTextBox textBoxAddress1;
        private PocketTextBox textBoxAddress2;
        private PocketLabel pocketLabelAddress2;
        private PocketLabel pocketLabelCity;
        private PocketTextBox textBoxCity;
        private PocketLabel pocketLabelRegion;
        private PocketTextBox textBoxPostalCode;
        private PocketLabel pocketLabelPostalCode;
        private PocketTextBox textBoxEmail;
        private PocketLabel pocketLabelEmail;
        private PocketPanel panelUserInfo;
        private PocketKeyboard pocketKeyboard1;
        private PocketButton buttonCreateAccount;
        private PocketLabel pocketLabelCountry;
        private PocketComboBox pocketComboBoxCountries;
        private PocketLabel pocketLabelPassword2;
        private PocketTextBox textBoxPassword2;
        private PocketLabel pocketLabelPassword1;
        private PocketTextBox textBoxPassword1;
        private PocketLabel pocketLabelUsername;
        private PocketTextBox textBoxUsername;
        private PocketLabel pocketLabelHaveOrgReference;
        private PocketRadioButton pocketRadioButtonOrgReferenceNo;
        private PocketRadioButton pocketRadioButtonOrgReferenceYes;
        private PocketTextBox textBoxOrgReference;
        private PocketLabel pocketLabelOrgReference;
        private PocketComboBox pocketComboBoxRegions;
        private PocketBusyAnimation pocketBusyAnimationCountry;
        private PocketLabel pocketLabelUpdatingCountries;
        private PictureBox pictureBoxPasswordHelp;
        private LinkLabel linkLabelLogin;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateAccountView));
            pocketHeader = new PocketHeader();
            pocketLabelFullName = new PocketLabel();
            pocketLabelCompanyName = new PocketLabel();
            textBoxFullName = new PocketTextBox();
            pocketLabelPhone = new PocketLabel();
            textBoxCompanyName = new PocketTextBox();
            textBoxPhone = new PocketTextBox();
            panelUserInfo = new PocketPanel();
            pictureBoxPasswordHelp = new PictureBox();
            pocketLabelUpdatingCountries = new PocketLabel();
            pocketBusyAnimationCountry = new PocketBusyAnimation();
            pocketComboBoxRegions = new PocketComboBox();
            textBoxOrgReference = new PocketTextBox();
            pocketLabelOrgReference = new PocketLabel();
            pocketRadioButtonOrgReferenceNo = new PocketRadioButton();
            pocketRadioButtonOrgReferenceYes = new PocketRadioButton();
            pocketLabelHaveOrgReference = new PocketLabel();
            pocketLabelPassword2 = new PocketLabel();
            textBoxPassword2 = new PocketTextBox();
            pocketLabelPassword1 = new PocketLabel();
            textBoxPassword1 = new PocketTextBox();
            pocketLabelUsername = new PocketLabel();
            textBoxUsername = new PocketTextBox();
            pocketComboBoxCountries = new PocketComboBox();
            pocketLabelCountry = new PocketLabel();
            textBoxEmail = new PocketTextBox();
            pocketLabelEmail = new PocketLabel();
            textBoxPostalCode = new PocketTextBox();
            pocketLabelPostalCode = new PocketLabel();
            pocketLabelRegion = new PocketLabel();
            textBoxCity = new PocketTextBox();
            pocketLabelCity = new PocketLabel();
            textBoxAddress2 = new PocketTextBox();
            pocketLabelAddress2 = new PocketLabel();
            textBoxAddress1 = new PocketTextBox();
            pocketLabelAddress = new PocketLabel();
            linkLabelLogin = new LinkLabel();
            buttonCreateAccount = new PocketButton();
            pocketKeyboard1 = new PocketKeyboard();
            panelUserInfo.SuspendLayout();
            SuspendLayout();
            // 
            // pocketHeader
            // 
            resources.ApplyResources(pocketHeader, "pocketHeader");
            pocketHeader.Name = "pocketHeader";
            // 
            // pocketLabelFullName
            // 
            resources.ApplyResources(pocketLabelFullName, "pocketLabelFullName");
            pocketLabelFullName.Name = "pocketLabelFullName";
            // 
            // pocketLabelCompanyName
            // 
            resources.ApplyResources(pocketLabelCompanyName, "pocketLabelCompanyName");
            pocketLabelCompanyName.Name = "pocketLabelCompanyName";
            // 
            // textBoxFullName
            // 
            resources.ApplyResources(textBoxFullName, "textBoxFullName");
            textBoxFullName.Name = "textBoxFullName";
            textBoxFullName.Click += new System.EventHandler(TextBox_Click);
            textBoxFullName.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelPhone
            // 
            resources.ApplyResources(pocketLabelPhone, "pocketLabelPhone");
            pocketLabelPhone.Name = "pocketLabelPhone";
            // 
            // textBoxCompanyName
            // 
            resources.ApplyResources(textBoxCompanyName, "textBoxCompanyName");
            textBoxCompanyName.Name = "textBoxCompanyName";
            textBoxCompanyName.Click += new System.EventHandler(TextBox_Click);
            textBoxCompanyName.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // textBoxPhone
            // 
            resources.ApplyResources(textBoxPhone, "textBoxPhone");
            textBoxPhone.Name = "textBoxPhone";
            textBoxPhone.Click += new System.EventHandler(TextBox_Click);
            textBoxPhone.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // panelUserInfo
            // 
            panelUserInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            resources.ApplyResources(panelUserInfo, "panelUserInfo");
            panelUserInfo.Controls.Add(pictureBoxPasswordHelp);
            panelUserInfo.Controls.Add(pocketLabelUpdatingCountries);
            panelUserInfo.Controls.Add(pocketBusyAnimationCountry);
            panelUserInfo.Controls.Add(pocketComboBoxRegions);
            panelUserInfo.Controls.Add(textBoxOrgReference);
            panelUserInfo.Controls.Add(pocketLabelOrgReference);
            panelUserInfo.Controls.Add(pocketRadioButtonOrgReferenceNo);
            panelUserInfo.Controls.Add(pocketRadioButtonOrgReferenceYes);
            panelUserInfo.Controls.Add(pocketLabelHaveOrgReference);
            panelUserInfo.Controls.Add(pocketLabelPassword2);
            panelUserInfo.Controls.Add(textBoxPassword2);
            panelUserInfo.Controls.Add(pocketLabelPassword1);
            panelUserInfo.Controls.Add(textBoxPassword1);
            panelUserInfo.Controls.Add(pocketLabelUsername);
            panelUserInfo.Controls.Add(textBoxUsername);
            panelUserInfo.Controls.Add(pocketComboBoxCountries);
            panelUserInfo.Controls.Add(pocketLabelCountry);
            panelUserInfo.Controls.Add(textBoxEmail);
            panelUserInfo.Controls.Add(pocketLabelEmail);
            panelUserInfo.Controls.Add(textBoxPostalCode);
            panelUserInfo.Controls.Add(pocketLabelPostalCode);
            panelUserInfo.Controls.Add(pocketLabelRegion);
            panelUserInfo.Controls.Add(textBoxCity);
            panelUserInfo.Controls.Add(pocketLabelCity);
            panelUserInfo.Controls.Add(textBoxAddress2);
            panelUserInfo.Controls.Add(pocketLabelAddress2);
            panelUserInfo.Controls.Add(textBoxAddress1);
            panelUserInfo.Controls.Add(pocketLabelAddress);
            panelUserInfo.Controls.Add(textBoxPhone);
            panelUserInfo.Controls.Add(textBoxCompanyName);
            panelUserInfo.Controls.Add(pocketLabelPhone);
            panelUserInfo.Controls.Add(pocketLabelCompanyName);
            panelUserInfo.Controls.Add(pocketLabelFullName);
            panelUserInfo.Controls.Add(textBoxFullName);
            panelUserInfo.Location = new Point(0, 60);
            panelUserInfo.Name = "panelUserInfo";
            panelUserInfo.Size = new Size(720, 1604);
            panelUserInfo.Click += new System.EventHandler(panelUserInfo_Click);
            // 
            // pictureBoxPasswordHelp
            // 
            resources.ApplyResources(pictureBoxPasswordHelp, "pictureBoxPasswordHelp");
            pictureBoxPasswordHelp.Name = "pictureBoxPasswordHelp";
            pictureBoxPasswordHelp.Click += new System.EventHandler(pictureBoxPasswordHelp_Click);
            // 
            // pocketLabelUpdatingCountries
            // 
            resources.ApplyResources(pocketLabelUpdatingCountries, "pocketLabelUpdatingCountries");
            pocketLabelUpdatingCountries.Name = "pocketLabelUpdatingCountries";
            // 
            // pocketBusyAnimationCountry
            // 
            resources.ApplyResources(pocketBusyAnimationCountry, "pocketBusyAnimationCountry");
            pocketBusyAnimationCountry.Name = "pocketBusyAnimationCountry";
            // 
            // pocketComboBoxRegions
            // 
            resources.ApplyResources(pocketComboBoxRegions, "pocketComboBoxRegions");
            pocketComboBoxRegions.Name = "pocketComboBoxRegions";
            pocketComboBoxRegions.GotFocus += new System.EventHandler(pocketComboBox_GotFocus);
            // 
            // textBoxOrgReference
            // 
            resources.ApplyResources(textBoxOrgReference, "textBoxOrgReference");
            textBoxOrgReference.Name = "textBoxOrgReference";
            textBoxOrgReference.Click += new System.EventHandler(TextBox_Click);
            textBoxOrgReference.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelOrgReference
            // 
            resources.ApplyResources(pocketLabelOrgReference, "pocketLabelOrgReference");
            pocketLabelOrgReference.Name = "pocketLabelOrgReference";
            // 
            // pocketRadioButtonOrgReferenceNo
            // 
            pocketRadioButtonOrgReferenceNo.Checked = true;
            resources.ApplyResources(pocketRadioButtonOrgReferenceNo, "pocketRadioButtonOrgReferenceNo");
            pocketRadioButtonOrgReferenceNo.Name = "pocketRadioButtonOrgReferenceNo";
            // 
            // pocketRadioButtonOrgReferenceYes
            // 
            resources.ApplyResources(pocketRadioButtonOrgReferenceYes, "pocketRadioButtonOrgReferenceYes");
            pocketRadioButtonOrgReferenceYes.Name = "pocketRadioButtonOrgReferenceYes";
            pocketRadioButtonOrgReferenceYes.CheckedChanged += new System.EventHandler(pocketRadioButtonOrgReferenceYes_CheckedChanged);
            // 
            // pocketLabelHaveOrgReference
            // 
            resources.ApplyResources(pocketLabelHaveOrgReference, "pocketLabelHaveOrgReference");
            pocketLabelHaveOrgReference.Name = "pocketLabelHaveOrgReference";
            // 
            // pocketLabelPassword2
            // 
            resources.ApplyResources(pocketLabelPassword2, "pocketLabelPassword2");
            pocketLabelPassword2.Name = "pocketLabelPassword2";
            // 
            // textBoxPassword2
            // 
            resources.ApplyResources(textBoxPassword2, "textBoxPassword2");
            textBoxPassword2.Name = "textBoxPassword2";
            textBoxPassword2.Click += new System.EventHandler(TextBox_Click);
            textBoxPassword2.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelPassword1
            // 
            resources.ApplyResources(pocketLabelPassword1, "pocketLabelPassword1");
            pocketLabelPassword1.Name = "pocketLabelPassword1";
            // 
            // textBoxPassword1
            // 
            resources.ApplyResources(textBoxPassword1, "textBoxPassword1");
            textBoxPassword1.Name = "textBoxPassword1";
            textBoxPassword1.Click += new System.EventHandler(TextBox_Click);
            textBoxPassword1.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelUsername
            // 
            resources.ApplyResources(pocketLabelUsername, "pocketLabelUsername");
            pocketLabelUsername.Name = "pocketLabelUsername";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(textBoxUsername, "textBoxUsername");
            textBoxUsername.Name = "textBoxUsername";
            textBoxUsername.Click += new System.EventHandler(TextBox_Click);
            textBoxUsername.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketComboBoxCountries
            // 
            resources.ApplyResources(pocketComboBoxCountries, "pocketComboBoxCountries");
            pocketComboBoxCountries.Name = "pocketComboBoxCountries";
            pocketComboBoxCountries.SelectionChangeCommitted += new System.EventHandler(pocketComboBoxCountries_SelectionChangeCommitted);
            pocketComboBoxCountries.GotFocus += new System.EventHandler(pocketComboBox_GotFocus);
            // 
            // pocketLabelCountry
            // 
            resources.ApplyResources(pocketLabelCountry, "pocketLabelCountry");
            pocketLabelCountry.Name = "pocketLabelCountry";
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(textBoxEmail, "textBoxEmail");
            textBoxEmail.Name = "textBoxEmail";
            textBoxEmail.Click += new System.EventHandler(TextBox_Click);
            textBoxEmail.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelEmail
            // 
            resources.ApplyResources(pocketLabelEmail, "pocketLabelEmail");
            pocketLabelEmail.Name = "pocketLabelEmail";
            // 
            // textBoxPostalCode
            // 
            resources.ApplyResources(textBoxPostalCode, "textBoxPostalCode");
            textBoxPostalCode.InputType = KeyboardInputType.AlphaNumeric;
            textBoxPostalCode.Name = "textBoxPostalCode";
            textBoxPostalCode.Click += new System.EventHandler(TextBox_Click);
            textBoxPostalCode.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            textBoxPostalCode.KeyPress += new KeyPressEventHandler(textBoxPostalCode_KeyPress);
            // 
            // pocketLabelPostalCode
            // 
            resources.ApplyResources(pocketLabelPostalCode, "pocketLabelPostalCode");
            pocketLabelPostalCode.Name = "pocketLabelPostalCode";
            // 
            // pocketLabelRegion
            // 
            resources.ApplyResources(pocketLabelRegion, "pocketLabelRegion");
            pocketLabelRegion.Name = "pocketLabelRegion";
            // 
            // textBoxCity
            // 
            resources.ApplyResources(textBoxCity, "textBoxCity");
            textBoxCity.Name = "textBoxCity";
            textBoxCity.Click += new System.EventHandler(TextBox_Click);
            textBoxCity.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelCity
            // 
            resources.ApplyResources(pocketLabelCity, "pocketLabelCity");
            pocketLabelCity.Name = "pocketLabelCity";
            // 
            // textBoxAddress2
            // 
            resources.ApplyResources(textBoxAddress2, "textBoxAddress2");
            textBoxAddress2.Name = "textBoxAddress2";
            textBoxAddress2.Click += new System.EventHandler(TextBox_Click);
            textBoxAddress2.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelAddress2
            // 
            resources.ApplyResources(pocketLabelAddress2, "pocketLabelAddress2");
            pocketLabelAddress2.Name = "pocketLabelAddress2";
            // 
            // textBoxAddress1
            // 
            resources.ApplyResources(textBoxAddress1, "textBoxAddress1");
            textBoxAddress1.Name = "textBoxAddress1";
            textBoxAddress1.Click += new System.EventHandler(TextBox_Click);
            textBoxAddress1.KeyUp += new KeyEventHandler(TextBox_KeyUp);
            // 
            // pocketLabelAddress
            // 
            resources.ApplyResources(pocketLabelAddress, "pocketLabelAddress");
            pocketLabelAddress.Name = "pocketLabelAddress";
            // 
            // linkLabelLogin
            // 
            resources.ApplyResources(linkLabelLogin, "linkLabelLogin");
            linkLabelLogin.Name = "linkLabelLogin";
            linkLabelLogin.Click += new System.EventHandler(linkLabelLogin_Click);
            // 
            // buttonCreateAccount
            // 
            resources.ApplyResources(buttonCreateAccount, "buttonCreateAccount");
            buttonCreateAccount.Name = "buttonCreateAccount";
            buttonCreateAccount.Click += new System.EventHandler(buttonCreateAccount_Click);
            // 
            // CreateAccountView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(pocketHeader);
            Controls.Add(panelUserInfo);
            Controls.Add(linkLabelLogin);
            Controls.Add(buttonCreateAccount);
            Name = "CreateAccountView";
            resources.ApplyResources(this, "$this");
            panelUserInfo.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
