namespace Dorvodor.PocketIQ.Main.Views
{
    partial class AccountDetailsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountDetailsView));
            this.pocketHeader = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketLabelFullNameHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCompanyNameHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelFullName = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelUserPhoneHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCompanyName = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelUserPhone = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panelUserInfo = new Dorvodor.PocketIQ.Controls.PocketPanel();
            this.pocketLabelQrMessage = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketPictureBoxQrCode = new Dorvodor.PocketIQ.Controls.PocketPictureBox();
            this.labelHereToTriggerScroll = new System.Windows.Forms.Label();
            this.pocketLabelRegion = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCountry = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCompanyDetails = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelUserDetails = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelOrgReference = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelOrgReferenceHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelUsernameHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelUsername = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCountryHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelEmail = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelEmailHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelPostalCode = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelPostalCodeHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelRegionHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCity = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCityHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelAddress2 = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelAddress2Header = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelAddress = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelAddressHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCompanyPhone = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelCompanyPhoneHeader = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panelUserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader
            // 
            resources.ApplyResources(this.pocketHeader, "pocketHeader");
            this.pocketHeader.Name = "pocketHeader";
            // 
            // pocketLabelFullNameHeader
            // 
            resources.ApplyResources(this.pocketLabelFullNameHeader, "pocketLabelFullNameHeader");
            this.pocketLabelFullNameHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelFullNameHeader.Name = "pocketLabelFullNameHeader";
            // 
            // pocketLabelCompanyNameHeader
            // 
            resources.ApplyResources(this.pocketLabelCompanyNameHeader, "pocketLabelCompanyNameHeader");
            this.pocketLabelCompanyNameHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelCompanyNameHeader.Name = "pocketLabelCompanyNameHeader";
            // 
            // pocketLabelFullName
            // 
            resources.ApplyResources(this.pocketLabelFullName, "pocketLabelFullName");
            this.pocketLabelFullName.Name = "pocketLabelFullName";
            // 
            // pocketLabelUserPhoneHeader
            // 
            resources.ApplyResources(this.pocketLabelUserPhoneHeader, "pocketLabelUserPhoneHeader");
            this.pocketLabelUserPhoneHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelUserPhoneHeader.Name = "pocketLabelUserPhoneHeader";
            // 
            // pocketLabelCompanyName
            // 
            resources.ApplyResources(this.pocketLabelCompanyName, "pocketLabelCompanyName");
            this.pocketLabelCompanyName.Name = "pocketLabelCompanyName";
            // 
            // pocketLabelUserPhone
            // 
            resources.ApplyResources(this.pocketLabelUserPhone, "pocketLabelUserPhone");
            this.pocketLabelUserPhone.Name = "pocketLabelUserPhone";
            // 
            // panelUserInfo
            // 
            this.panelUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            resources.ApplyResources(this.panelUserInfo, "panelUserInfo");
            this.panelUserInfo.Controls.Add(this.pocketLabelCompanyPhone);
            this.panelUserInfo.Controls.Add(this.pocketLabelCompanyPhoneHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelQrMessage);
            this.panelUserInfo.Controls.Add(this.pocketPictureBoxQrCode);
            this.panelUserInfo.Controls.Add(this.labelHereToTriggerScroll);
            this.panelUserInfo.Controls.Add(this.pocketLabelRegion);
            this.panelUserInfo.Controls.Add(this.pocketLabelCountry);
            this.panelUserInfo.Controls.Add(this.pocketLabelCompanyDetails);
            this.panelUserInfo.Controls.Add(this.pocketLabelUserDetails);
            this.panelUserInfo.Controls.Add(this.pocketLabelOrgReference);
            this.panelUserInfo.Controls.Add(this.pocketLabelOrgReferenceHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelUsernameHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelUsername);
            this.panelUserInfo.Controls.Add(this.pocketLabelCountryHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelEmail);
            this.panelUserInfo.Controls.Add(this.pocketLabelEmailHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelPostalCode);
            this.panelUserInfo.Controls.Add(this.pocketLabelPostalCodeHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelRegionHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelCity);
            this.panelUserInfo.Controls.Add(this.pocketLabelCityHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelAddress2);
            this.panelUserInfo.Controls.Add(this.pocketLabelAddress2Header);
            this.panelUserInfo.Controls.Add(this.pocketLabelAddress);
            this.panelUserInfo.Controls.Add(this.pocketLabelAddressHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelUserPhone);
            this.panelUserInfo.Controls.Add(this.pocketLabelCompanyName);
            this.panelUserInfo.Controls.Add(this.pocketLabelUserPhoneHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelCompanyNameHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelFullNameHeader);
            this.panelUserInfo.Controls.Add(this.pocketLabelFullName);
            this.panelUserInfo.Location = new System.Drawing.Point(0, 60);
            this.panelUserInfo.Name = "panelUserInfo";
            this.panelUserInfo.Size = new System.Drawing.Size(720, 1797);
            // 
            // pocketLabelQrMessage
            // 
            resources.ApplyResources(this.pocketLabelQrMessage, "pocketLabelQrMessage");
            this.pocketLabelQrMessage.Name = "pocketLabelQrMessage";
            // 
            // pocketPictureBoxQrCode
            // 
            this.pocketPictureBoxQrCode.Image = ((System.Drawing.Image)(resources.GetObject("pocketPictureBoxQrCode.Image")));
            resources.ApplyResources(this.pocketPictureBoxQrCode, "pocketPictureBoxQrCode");
            this.pocketPictureBoxQrCode.Name = "pocketPictureBoxQrCode";
            this.pocketPictureBoxQrCode.PocketImage = null;
            this.pocketPictureBoxQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // labelHereToTriggerScroll
            // 
            resources.ApplyResources(this.labelHereToTriggerScroll, "labelHereToTriggerScroll");
            this.labelHereToTriggerScroll.BackColor = System.Drawing.Color.Magenta;
            this.labelHereToTriggerScroll.Name = "labelHereToTriggerScroll";
            // 
            // pocketLabelRegion
            // 
            resources.ApplyResources(this.pocketLabelRegion, "pocketLabelRegion");
            this.pocketLabelRegion.Name = "pocketLabelRegion";
            // 
            // pocketLabelCountry
            // 
            resources.ApplyResources(this.pocketLabelCountry, "pocketLabelCountry");
            this.pocketLabelCountry.Name = "pocketLabelCountry";
            // 
            // pocketLabelCompanyDetails
            // 
            resources.ApplyResources(this.pocketLabelCompanyDetails, "pocketLabelCompanyDetails");
            this.pocketLabelCompanyDetails.Name = "pocketLabelCompanyDetails";
            // 
            // pocketLabelUserDetails
            // 
            resources.ApplyResources(this.pocketLabelUserDetails, "pocketLabelUserDetails");
            this.pocketLabelUserDetails.Name = "pocketLabelUserDetails";
            // 
            // pocketLabelOrgReference
            // 
            resources.ApplyResources(this.pocketLabelOrgReference, "pocketLabelOrgReference");
            this.pocketLabelOrgReference.Name = "pocketLabelOrgReference";
            // 
            // pocketLabelOrgReferenceHeader
            // 
            resources.ApplyResources(this.pocketLabelOrgReferenceHeader, "pocketLabelOrgReferenceHeader");
            this.pocketLabelOrgReferenceHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelOrgReferenceHeader.Name = "pocketLabelOrgReferenceHeader";
            // 
            // pocketLabelUsernameHeader
            // 
            resources.ApplyResources(this.pocketLabelUsernameHeader, "pocketLabelUsernameHeader");
            this.pocketLabelUsernameHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelUsernameHeader.Name = "pocketLabelUsernameHeader";
            // 
            // pocketLabelUsername
            // 
            resources.ApplyResources(this.pocketLabelUsername, "pocketLabelUsername");
            this.pocketLabelUsername.Name = "pocketLabelUsername";
            // 
            // pocketLabelCountryHeader
            // 
            resources.ApplyResources(this.pocketLabelCountryHeader, "pocketLabelCountryHeader");
            this.pocketLabelCountryHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelCountryHeader.Name = "pocketLabelCountryHeader";
            // 
            // pocketLabelEmail
            // 
            resources.ApplyResources(this.pocketLabelEmail, "pocketLabelEmail");
            this.pocketLabelEmail.Name = "pocketLabelEmail";
            // 
            // pocketLabelEmailHeader
            // 
            resources.ApplyResources(this.pocketLabelEmailHeader, "pocketLabelEmailHeader");
            this.pocketLabelEmailHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelEmailHeader.Name = "pocketLabelEmailHeader";
            // 
            // pocketLabelPostalCode
            // 
            resources.ApplyResources(this.pocketLabelPostalCode, "pocketLabelPostalCode");
            this.pocketLabelPostalCode.Name = "pocketLabelPostalCode";
            // 
            // pocketLabelPostalCodeHeader
            // 
            resources.ApplyResources(this.pocketLabelPostalCodeHeader, "pocketLabelPostalCodeHeader");
            this.pocketLabelPostalCodeHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelPostalCodeHeader.Name = "pocketLabelPostalCodeHeader";
            // 
            // pocketLabelRegionHeader
            // 
            resources.ApplyResources(this.pocketLabelRegionHeader, "pocketLabelRegionHeader");
            this.pocketLabelRegionHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelRegionHeader.Name = "pocketLabelRegionHeader";
            // 
            // pocketLabelCity
            // 
            resources.ApplyResources(this.pocketLabelCity, "pocketLabelCity");
            this.pocketLabelCity.Name = "pocketLabelCity";
            // 
            // pocketLabelCityHeader
            // 
            resources.ApplyResources(this.pocketLabelCityHeader, "pocketLabelCityHeader");
            this.pocketLabelCityHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelCityHeader.Name = "pocketLabelCityHeader";
            // 
            // pocketLabelAddress2
            // 
            resources.ApplyResources(this.pocketLabelAddress2, "pocketLabelAddress2");
            this.pocketLabelAddress2.Name = "pocketLabelAddress2";
            // 
            // pocketLabelAddress2Header
            // 
            resources.ApplyResources(this.pocketLabelAddress2Header, "pocketLabelAddress2Header");
            this.pocketLabelAddress2Header.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelAddress2Header.Name = "pocketLabelAddress2Header";
            // 
            // pocketLabelAddress
            // 
            resources.ApplyResources(this.pocketLabelAddress, "pocketLabelAddress");
            this.pocketLabelAddress.Name = "pocketLabelAddress";
            // 
            // pocketLabelAddressHeader
            // 
            resources.ApplyResources(this.pocketLabelAddressHeader, "pocketLabelAddressHeader");
            this.pocketLabelAddressHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelAddressHeader.Name = "pocketLabelAddressHeader";
            // 
            // pocketLabelCompanyPhone
            // 
            resources.ApplyResources(this.pocketLabelCompanyPhone, "pocketLabelCompanyPhone");
            this.pocketLabelCompanyPhone.Name = "pocketLabelCompanyPhone";
            // 
            // pocketLabelCompanyPhoneHeader
            // 
            resources.ApplyResources(this.pocketLabelCompanyPhoneHeader, "pocketLabelCompanyPhoneHeader");
            this.pocketLabelCompanyPhoneHeader.BackColor = System.Drawing.Color.Gainsboro;
            this.pocketLabelCompanyPhoneHeader.Name = "pocketLabelCompanyPhoneHeader";
            // 
            // AccountDetailsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelUserInfo);
            this.Controls.Add(this.pocketHeader);
            this.Name = "AccountDetailsView";
            resources.ApplyResources(this, "$this");
            this.panelUserInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFullNameHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCompanyNameHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelFullName;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelUserPhoneHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCompanyName;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelUserPhone;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelAddressHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelAddress;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelAddress2;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelAddress2Header;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCityHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCity;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelRegionHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelPostalCode;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelPostalCodeHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelEmail;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelEmailHeader;
        private Dorvodor.PocketIQ.Controls.PocketPanel panelUserInfo;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCountryHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelUsernameHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelUsername;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelOrgReference;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelOrgReferenceHeader;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCompanyDetails;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelUserDetails;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelRegion;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCountry;
        private System.Windows.Forms.Label labelHereToTriggerScroll;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelQrMessage;
        private Dorvodor.PocketIQ.Controls.PocketPictureBox pocketPictureBoxQrCode;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCompanyPhone;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelCompanyPhoneHeader;
    }
}
