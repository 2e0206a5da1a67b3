// The account web-service client: a SOAP proxy in the style of Reference.cs (binding
// BasicHttpBinding_IAccount), used by AccountServiceWrapper.
namespace Dorvodor.IQ.Urs.AccountService {
    
    /// <summary>
    /// SOAP client proxy for the account service. As with Device, SOAP faults and transport
    /// failures reach the caller as exceptions; the wrapper turns them into response codes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IAccount", Namespace="http://tempuri.org/")]
    public class Account : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each new proxy starts with this fixed endpoint in Url. A caller that needs another
        /// endpoint must assign Url after construction and before the first call, because every
        /// request is sent to whatever Url holds at that moment.
        /// </summary>
        public Account() {
            this.Url = "https://registrationbeta.example/WebServices/Account.svc";
        }
        
        /// <summary>
        /// Checks a user name and password. On success ErrorCode is 0 and the user's details are filled.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/UserAuthenticate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_UserDetails UserAuthenticate([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password) {
            // Invoke finds the proxy method by this name and serialises the array by position
            // against that method's parameters. The string must therefore equal the C# method
            // name, and the array must list username before password. The call blocks until the
            // reply arrives; a SOAP fault surfaces as a SoapException and a network failure as a
            // WebException.
            object[] results = this.Invoke("UserAuthenticate", new object[] {
                        username,
                        password});
            // Index 0 of results holds the reply's return value, and this method has no out
            // parameters after it. Because the return element is marked IsNullable, a nil reply
            // deserialises to null, and the cast passes that null through without failing.
            return ((SO_UserDetails)(results[0]));
        }
        
        /// <summary>
        /// Asks the service to send the user a temporary password. Returns a UserResponseCode value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/PasswordReset", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int PasswordReset([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username) {
            // The reply here is a bare int, so unlike the other methods there is no response
            // object whose ErrorCodeSpecified could show that a code was actually present.
            object[] results = this.Invoke("PasswordReset", new object[] {
                        username});
            // The boxed reply is unboxed to int and passed on raw.
            // AccountServiceWrapper.ResetPassword uses it as the result code only when its own
            // call code is 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Creates a user, and an organisation unless the request names an existing one.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/AccountCreate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_UserDetails AccountCreate([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_AccountDetail model) {
            // The whole SO_AccountDetail is written as one element in the request. Any int or bool
            // on it whose Specified flag is still false, such as HasOrgReference, is left out of
            // the request entirely.
            object[] results = this.Invoke("AccountCreate", new object[] {
                        model});
            return ((SO_UserDetails)(results[0]));
        }
        
        /// <summary>
        /// The countries an account can be created in.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/CountriesGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SO_Country[] CountriesGet() {
            // CountriesGet takes no parameters, so the request carries nothing but its wrapper
            // element.
            object[] results = this.Invoke("CountriesGet", new object[0]);
            // With XmlArray IsNullable set, a nil array arrives as null and an empty one as a
            // zero-length array. AccountServiceWrapper.GetCountries maps both to an empty list.
            return ((SO_Country[])(results[0]));
        }
        
        /// <summary>
        /// The regions of one country; empty for a country without regions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/RegionsGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SO_Region[] RegionsGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string countryCode) {
            // countryCode is sent exactly as given. Because the parameter is marked IsNullable, a
            // null code is written as a nil element rather than left out.
            object[] results = this.Invoke("RegionsGet", new object[] {
                        countryCode});
            // As with CountriesGet, the result is null when the reply element is nil.
            // AccountServiceWrapper.GetRegions replaces that null with an empty list.
            return ((SO_Region[])(results[0]));
        }
        
        /// <summary>
        /// The organisation with this reference.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/OrgGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_OrgDetails OrgGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string orgReference) {
            object[] results = this.Invoke("OrgGet", new object[] {
                        orgReference});
            // A nil reply yields null here. A non-null SO_OrgDetails can still carry a failure in
            // ErrorCode, which the wrapper reads only when ErrorCodeSpecified is true.
            return ((SO_OrgDetails)(results[0]));
        }
        
        /// <summary>
        /// The user assigned to a device of an organisation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IAccount/UserGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_UserDetails UserGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceOrgUser model) {
            // model travels as a single SO_DeviceOrgUser element. Its ProductId and SerialNumber
            // reach the service only if the caller set their Specified flags.
            object[] results = this.Invoke("UserGet", new object[] {
                        model});
            // A null result and a result carrying an ErrorCode are both possible.
            // AccountServiceWrapper.UserResult sorts them out into a response code and a non-null
            // object.
            return ((SO_UserDetails)(results[0]));
        }
    }
    
    /// <summary>
    /// An account user as the service returns it. ErrorCode is a UserResponseCode value; only
    /// ErrorCodeSpecified tells a real 0 from an absent element.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_UserDetails {
        
        private string emailField;
        
        private int errorCodeField;
        
        /// <summary>
        /// XmlSerializer sets this flag to true when it reads an ErrorCode element. When the object
        /// is written, ErrorCode is emitted only while the flag is true.
        /// </summary>
        private bool errorCodeFieldSpecified;
        
        private string fullNameField;
        
        private string orgReferenceField;
        
        private string userPhoneField;
        
        private string usernameField;
        
        /// <summary>
        /// IsNullable makes a null string serialise as an element marked xsi:nil instead of being
        /// left out, and a nil element reads back as null. The same holds for every string property
        /// in these types that carries this attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <summary>
        /// This property has no XmlElement attribute, so its element name is the property name. Its
        /// value counts as a reply value only when ErrorCodeSpecified is true, because an absent
        /// element also leaves 0.
        /// </summary>
        public int ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML, while XmlSerializer still pairs it with
        /// ErrorCode through the name pattern ErrorCode plus Specified. Renaming either property
        /// breaks that pairing: ErrorCode is then always written, and the flag is never set on
        /// read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorCodeSpecified {
            get {
                return this.errorCodeFieldSpecified;
            }
            set {
                this.errorCodeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get {
                return this.orgReferenceField;
            }
            set {
                this.orgReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserPhone {
            get {
                return this.userPhoneField;
            }
            set {
                this.userPhoneField = value;
            }
        }
        
        /// <summary>
        /// Spelled Username here and in SO_AccountDetail but UserName in SO_DeviceOrgUser. XML
        /// element names are case-sensitive, so each spelling has to stay as it is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    /// <summary>
    /// Request for AccountCreate: the new user and, unless HasOrgReference is true, the new
    /// organisation. With HasOrgReference the user joins the organisation named by OrgReference.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_AccountDetail {
        
        /// <summary>
        /// The properties are kept in alphabetical order, and XmlSerializer writes elements in
        /// property declaration order. Moving a property therefore changes the element order of
        /// every AccountCreate request.
        /// </summary>
        private string addressField;
        
        private string address2Field;
        
        private string cityField;
        
        private string companyNameField;
        
        private string countryCodeField;
        
        private string emailField;
        
        private string fullNameField;
        
        /// <summary>
        /// This field is false by default. HasOrgReference is written only while
        /// HasOrgReferenceSpecified is true, so setting HasOrgReference = true and leaving the flag
        /// false sends no HasOrgReference element at all.
        /// </summary>
        private bool hasOrgReferenceField;
        
        private bool hasOrgReferenceFieldSpecified;
        
        /// <summary>
        /// OrgReference is sent whatever HasOrgReference says, and a null value goes out as a nil
        /// element.
        /// </summary>
        private string orgReferenceField;
        
        private string passwordField;
        
        private string phoneNumberField;
        
        private string postalCodeField;
        
        private string regionField;
        
        private string usernameField;
        
        /// <summary>
        /// This type names the first address line Address, while SO_OrgDetails uses Address1.
        /// Element names follow property names, so code copying between the two types must map this
        /// field by hand.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
        
        /// <summary>
        /// Here the country is a code (CountryCode), while SO_OrgDetails carries a Country string.
        /// The two hold differently named elements and are not interchangeable through the
        /// serializer.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        /// <summary>
        /// Setting this property does not touch HasOrgReferenceSpecified. Both have to be set for
        /// the value to reach the service.
        /// </summary>
        public bool HasOrgReference {
            get {
                return this.hasOrgReferenceField;
            }
            set {
                this.hasOrgReferenceField = value;
            }
        }
        
        /// <summary>
        /// This flag must be set to true even to send an explicit false. For example,
        /// HasOrgReference = false with the flag true writes a false element, whereas with the flag
        /// false no element is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasOrgReferenceSpecified {
            get {
                return this.hasOrgReferenceFieldSpecified;
            }
            set {
                this.hasOrgReferenceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get {
                return this.orgReferenceField;
            }
            set {
                this.orgReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of CountriesGet. RegionType names the kind of region (e.g. "State").
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_Country {
        
        private string countryField;
        
        private string countryCodeField;
        
        /// <summary>
        /// RegionType is a plain string taken from the reply, or null when the reply sent it as
        /// nil; nothing here parses it.
        /// </summary>
        private string regionTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RegionType {
            get {
                return this.regionTypeField;
            }
            set {
                this.regionTypeField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of RegionsGet.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_Region {
        
        /// <summary>
        /// Region and RegionCode both arrive as strings, and either may be null when the reply
        /// sends it as nil.
        /// </summary>
        private string regionField;
        
        private string regionCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RegionCode {
            get {
                return this.regionCodeField;
            }
            set {
                this.regionCodeField = value;
            }
        }
    }
    
    /// <summary>
    /// Response of OrgGet. ErrorCode is a UserResponseCode value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_OrgDetails {
        
        /// <summary>
        /// In this type the first address line is Address1, matching the reply element name. It
        /// corresponds to Address in SO_AccountDetail only through manual mapping.
        /// </summary>
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string countryField;
        
        private int errorCodeField;
        
        /// <summary>
        /// This flag is set on read when the reply contains ErrorCode. AccountServiceWrapper.GetOrg
        /// uses it to decide whether ErrorCode replaces its own call code.
        /// </summary>
        private bool errorCodeFieldSpecified;
        
        private string orgNameField;
        
        private string orgPhoneField;
        
        private string orgReferenceField;
        
        private string postalCodeField;
        
        private string regionField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <summary>
        /// When ErrorCodeSpecified is false this reads 0, which is a default and not a value from
        /// the reply.
        /// </summary>
        public int ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorCodeSpecified {
            get {
                return this.errorCodeFieldSpecified;
            }
            set {
                this.errorCodeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgName {
            get {
                return this.orgNameField;
            }
            set {
                this.orgNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgPhone {
            get {
                return this.orgPhoneField;
            }
            set {
                this.orgPhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get {
                return this.orgReferenceField;
            }
            set {
                this.orgReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
    }
    
    /// <summary>
    /// Request for UserGet: the user assigned to a device, with the device credentials.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceOrgUser {
        
        private string orgReferenceField;
        
        /// <summary>
        /// This field defaults to 0 and is paired with productIdFieldSpecified. UserGet sends the 0
        /// only if the flag is also true.
        /// </summary>
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        private string userNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get {
                return this.orgReferenceField;
            }
            set {
                this.orgReferenceField = value;
            }
        }
        
        /// <summary>
        /// ProductId is sent only when ProductIdSpecified is true. For example, ProductId = 42 with
        /// the flag left false sends no element, while 0 with the flag true sends 0.
        /// </summary>
        public int ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductIdSpecified {
            get {
                return this.productIdFieldSpecified;
            }
            set {
                this.productIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductKey {
            get {
                return this.productKeyField;
            }
            set {
                this.productKeyField = value;
            }
        }
        
        /// <summary>
        /// SerialNumber follows the same rule as ProductId: it is written only while
        /// SerialNumberSpecified is true. As an int it cannot hold values outside the Int32 range.
        /// </summary>
        public int SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified {
            get {
                return this.serialNumberFieldSpecified;
            }
            set {
                this.serialNumberFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Note the capital N: the element is UserName here but Username in SO_UserDetails and
        /// SO_AccountDetail, and a mismatch in case would not bind.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
    
    /// <summary>
    /// A franchise a device can be registered under.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class Franchise {
        
        /// <summary>
        /// Franchise holds a single string id, which is null when the element arrives nil. Its
        /// data-contract namespace matches the other types in this namespace.
        /// </summary>
        private string franchiseIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FranchiseId {
            get {
                return this.franchiseIdField;
            }
            set {
                this.franchiseIdField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of a country list offered for selection.
    /// </summary>
    public class CountrySelection {
        
        /// <summary>
        /// CountrySelection carries no XML, debugger or designer attributes. It only holds a
        /// reference to an SO_Country, so the object it points to is shared with whatever list it
        /// came from, not copied.
        /// </summary>
        private SO_Country countryField;
        
        public SO_Country Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
    }
}
