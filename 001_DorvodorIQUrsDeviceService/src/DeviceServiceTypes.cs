/*
 * Declares the XML data shapes the device service exchanges. Request types carry the device's
 * ProductId, ProductKey and SerialNumber together with what the call is about; response types
 * carry an ErrorCode plus the result. Each int property has an XmlIgnore'd companion flag that
 * decides whether the int is written and records whether it was read. String properties marked
 * IsNullable go out as nil elements when null, so null and absent are distinct on the wire. The
 * types only hold data and check no values.
 */
namespace Dorvodor.IQ.Urs.DeviceService {
    
    /// <summary>
    /// Device credentials sent with every call that asks about this device. ProductId and SerialNumber
    /// are only written when their Specified flag is true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceAuth {
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        /// <summary>
        /// Setting ProductId does not set ProductIdSpecified. For example, ProductId = 7 with the
        /// flag still false produces a request without any ProductId element.
        /// </summary>
        public int ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore hides this flag from the XML, and XmlSerializer pairs it with ProductId by
        /// name. On a deserialised object it is true exactly when the ProductId element was
        /// present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductIdSpecified {
            get {
                return this.productIdFieldSpecified;
            }
            set {
                this.productIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// A null key is written as a nil element rather than omitted, because IsNullable is true.
        /// The key is carried as an opaque string and not inspected here.
        /// </summary>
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
        /// As an int, SerialNumber cannot hold serial numbers above Int32.MaxValue.
        /// SerialNumberSpecified decides whether it is written at all.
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
    }
    
    /// <summary>
    /// Response of AppIdentify: the application a product key stands for, and whether it is
    /// registered already (KeyStatus "Registered").
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceAppIdentifyResp {
        
        private int appIdField;
        
        private bool appIdFieldSpecified;
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        private string keyStatusField;
        
        private int majorField;
        
        private bool majorFieldSpecified;
        
        private int minorField;
        
        private bool minorFieldSpecified;
        
        private string partNameField;
        
        /// <summary>
        /// AppId is meaningful only when AppIdSpecified is true. Otherwise it reads 0, and without
        /// the flag a reply that omitted AppId cannot be told from one that sent 0.
        /// </summary>
        public int AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppIdSpecified {
            get {
                return this.appIdFieldSpecified;
            }
            set {
                this.appIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// As in the account types, check ErrorCodeSpecified before trusting ErrorCode, since an
        /// absent element also leaves 0.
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
        
        /// <summary>
        /// KeyStatus is a plain string with no parsing here; it is null when the reply sent it nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string KeyStatus {
            get {
                return this.keyStatusField;
            }
            set {
                this.keyStatusField = value;
            }
        }
        
        /// <summary>
        /// Major and Minor are separate ints, each with its own flag. A reply for version 3.0
        /// yields Major 3 and Minor 0 with both flags true, while a reply without Minor yields
        /// Minor 0 with MinorSpecified false.
        /// </summary>
        public int Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorSpecified {
            get {
                return this.majorFieldSpecified;
            }
            set {
                this.majorFieldSpecified = value;
            }
        }
        
        public int Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get {
                return this.minorFieldSpecified;
            }
            set {
                this.minorFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// PartName is passed through as received and is null for a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PartName {
            get {
                return this.partNameField;
            }
            set {
                this.partNameField = value;
            }
        }
    }
    
    /// <summary>
    /// Request for AppRegister: the application's product key and the device and owner it is
    /// registered to.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceAppRegisterReq {
        
        /// <summary>
        /// Two keys travel in this request: AppProductKey for the application and ProductKey for
        /// the device. Swapping them still produces a well-formed request, just a different one.
        /// </summary>
        private string appProductKeyField;
        
        private string orgReferenceField;
        
        /// <summary>
        /// When credentials are copied from an SO_DeviceAuth, ProductIdSpecified and
        /// SerialNumberSpecified must be copied along with the values. Otherwise the copied ints
        /// are dropped from the request.
        /// </summary>
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        private string userNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppProductKey {
            get {
                return this.appProductKeyField;
            }
            set {
                this.appProductKeyField = value;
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
        /// Spelled UserName, as in SO_DeviceRegister and SO_DeviceOrgUser, not Username as in
        /// SO_UserDetails. Because element names are case-sensitive, copying between these types
        /// needs explicit mapping.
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
    /// Response of AppRegister: the activation code the server issued, or an error code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceAppRegisterResp {
        
        private string activationCodeField;
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        /// <summary>
        /// ActivationCode arrives as a string, or as null for a nil element. Read it together with
        /// ErrorCode, since a reply can carry an error code with no activation code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ActivationCode {
            get {
                return this.activationCodeField;
            }
            set {
                this.activationCodeField = value;
            }
        }
        
        /// <summary>
        /// ErrorCode is meaningful only with ErrorCodeSpecified true; an absent element leaves the
        /// default 0.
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
    }
    
    /// <summary>
    /// Response of AppsRegisteredGet: the applications registered to the device.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_AppRegistered {
        
        private AppRegistered[] appsField;
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        /// <summary>
        /// With XmlArray IsNullable, a nil Apps element reads as null and an empty one as a
        /// zero-length array. Code that iterates Apps must handle null as well as empty.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public AppRegistered[] Apps {
            get {
                return this.appsField;
            }
            set {
                this.appsField = value;
            }
        }
        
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
    }
    
    /// <summary>
    /// One application registered to the device, with the activation code the server holds for it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class AppRegistered {
        
        /// <summary>
        /// Unlike the response types, an item has no ErrorCode; the outcome of the call is carried
        /// only on the enclosing SO_AppRegistered.
        /// </summary>
        private string activationCodeField;
        
        private int appIdField;
        
        private bool appIdFieldSpecified;
        
        private string appStatusField;
        
        private int majorField;
        
        private bool majorFieldSpecified;
        
        private int minorField;
        
        private bool minorFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ActivationCode {
            get {
                return this.activationCodeField;
            }
            set {
                this.activationCodeField = value;
            }
        }
        
        /// <summary>
        /// As elsewhere, AppId, Major and Minor each need their own Specified flag. A 0 read with
        /// the flag false means the element was missing from the reply.
        /// </summary>
        public int AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppIdSpecified {
            get {
                return this.appIdFieldSpecified;
            }
            set {
                this.appIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// AppStatus is a free-form string and is not converted here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppStatus {
            get {
                return this.appStatusField;
            }
            set {
                this.appStatusField = value;
            }
        }
        
        public int Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorSpecified {
            get {
                return this.majorFieldSpecified;
            }
            set {
                this.majorFieldSpecified = value;
            }
        }
        
        public int Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get {
                return this.minorFieldSpecified;
            }
            set {
                this.minorFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Response of CloudItemGet: one named item kept by the service.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_CloudItem {
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        /// <summary>
        /// ItemType and ItemValue are both stored as plain strings.
        /// </summary>
        private string itemTypeField;
        
        private string itemValueField;
        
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
        public string ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        /// <summary>
        /// ItemValue stays a string whatever ItemType says, so any conversion is left to the
        /// caller.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemValue {
            get {
                return this.itemValueField;
            }
            set {
                this.itemValueField = value;
            }
        }
    }
    
    /// <summary>
    /// Request for DeviceRegister: the device and the account, organisation and franchise it is
    /// registered to.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceRegister {
        
        private string deviceNicknameField;
        
        /// <summary>
        /// FranchiseId is a string, as Franchise.FranchiseId is in the account namespace, so the
        /// value can be assigned across without conversion.
        /// </summary>
        private string franchiseIdField;
        
        private string orgReferenceField;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        private string userNameField;
        
        /// <summary>
        /// DeviceNickname is sent as given, and a null nickname goes out as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceNickname {
            get {
                return this.deviceNicknameField;
            }
            set {
                this.deviceNicknameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FranchiseId {
            get {
                return this.franchiseIdField;
            }
            set {
                this.franchiseIdField = value;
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
        
        /// <summary>
        /// ProductId and SerialNumber need their Specified flags set, just as in SO_DeviceAuth, or
        /// the request omits them.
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
    /// Response of DeviceRegister.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceDetails {
        
        /// <summary>
        /// SO_DeviceDetails returns DeviceNickname and KeyStatus alongside ErrorCode. With
        /// ErrorCodeSpecified false, the ErrorCode of 0 is a default and not a reply value.
        /// </summary>
        private string deviceNicknameField;
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        private string keyStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeviceNickname {
            get {
                return this.deviceNicknameField;
            }
            set {
                this.deviceNicknameField = value;
            }
        }
        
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
        
        /// <summary>
        /// This is the same kind of string field as SO_DeviceAppIdentifyResp.KeyStatus, and a nil
        /// element arrives as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string KeyStatus {
            get {
                return this.keyStatusField;
            }
            set {
                this.keyStatusField = value;
            }
        }
    }
    
    /// <summary>
    /// Request for LoanerVerify.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceLoaner {
        
        private string loanerCodeField;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        /// <summary>
        /// LoanerCode is sent as a nil element when null, and no format is checked here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LoanerCode {
            get {
                return this.loanerCodeField;
            }
            set {
                this.loanerCodeField = value;
            }
        }
        
        /// <summary>
        /// The loaner request still carries the full device credentials, so ProductIdSpecified and
        /// SerialNumberSpecified must be set as in the other requests.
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
    }
    
    /// <summary>
    /// Request for DeviceLogSoftwareInstall: one application installed on the device.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceSoftwareInstall {
        
        /// <summary>
        /// This type holds five int fields, each paired with a flag: AppId, Major, Minor, ProductId
        /// and SerialNumber.
        /// </summary>
        private int appIdField;
        
        private bool appIdFieldSpecified;
        
        private int majorField;
        
        private bool majorFieldSpecified;
        
        private int minorField;
        
        private bool minorFieldSpecified;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        public int AppId {
            get {
                return this.appIdField;
            }
            set {
                this.appIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppIdSpecified {
            get {
                return this.appIdFieldSpecified;
            }
            set {
                this.appIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Reporting version 2.0 needs both MajorSpecified and MinorSpecified set to true. With
        /// MinorSpecified left false, the request carries Major 2 and no Minor element at all.
        /// </summary>
        public int Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorSpecified {
            get {
                return this.majorFieldSpecified;
            }
            set {
                this.majorFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Minor defaults to 0, but that 0 is only sent when MinorSpecified is true.
        /// </summary>
        public int Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get {
                return this.minorFieldSpecified;
            }
            set {
                this.minorFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// ProductId, ProductKey and SerialNumber identify the device, as in SO_DeviceAuth, while
        /// AppId and the version fields describe the installed application.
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
        /// SerialNumber is the last flagged int in this type; like the others it is written only
        /// while SerialNumberSpecified is true.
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
    }
}
