/*
 * Holds a SOAP client for a device web service together with the data classes it sends and
 * receives. The Device class turns each service operation into three methods: a blocking call that
 * goes through Invoke, and a Begin/End pair that goes through BeginInvoke and EndInvoke. The base
 * SoapHttpClientProtocol uses the method attributes to build each request, post it to Url and turn
 * the response into an object array. The SO_ and ManifestItem classes are plain property bags that
 * XmlSerializer reads and writes. Their bool XxxSpecified companions decide whether a value-typed
 * element is put on the wire at all.
 */
namespace Dorvodor.IQ.Urs.DeviceService {
    /// <summary>
    /// SOAP client whose methods each wrap one service operation. DebuggerStepThrough makes the
    /// debugger step over these bodies. DesignerCategory("code") opens the class in code view
    /// instead of a designer. WebServiceBinding names the binding and XML namespace that the method
    /// attributes below refer to. An instance keeps settings such as Url between calls, so one
    /// instance can serve many requests.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDevice", Namespace="http://tempuri.org/")]
    public class Device : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Sets the default endpoint for every call made through this instance. Assign Url after
        /// construction and before the first call to reach another server, because Invoke and
        /// BeginInvoke read Url each time they send a request.
        /// </summary>
        public Device() {
            this.Url = "https://registrationbeta.example/WebServices/Device.svc";
        }
        
        /// <summary>
        /// The attribute supplies the SOAPAction header and the request and response namespaces.
        /// Wrapped literal style puts the parameters inside one element named after the operation.
        /// IsNullable=true on the parameter and return makes a null object go out as an xsi:nil
        /// element rather than being left out. A null response element comes back as null here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/AppIdentify", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_DeviceAppIdentifyResp AppIdentify([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAppIdentifyReq payload) {
            // Invoke blocks the calling thread until the response arrives or fails. It finds this
            // method's attribute through the name passed in, so that string must match the method
            // name. A SOAP fault from the server is thrown from here as an exception and is not
            // returned in results.
            object[] results = this.Invoke("AppIdentify", new object[] {
                        payload});
            // With one nullable return element and no out parameters, the response has a single
            // entry, so index 0 is the whole result. A nil response gives null rather than an
            // empty object.
            return ((SO_DeviceAppIdentifyResp)(results[0]));
        }
        
        /// <summary>
        /// Starts the same AppIdentify request without blocking and returns at once. The returned
        /// IAsyncResult must be handed to EndAppIdentify to get the response. The callback runs
        /// when the exchange ends, and asyncState travels back unchanged in the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginAppIdentify(SO_DeviceAppIdentifyReq payload, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AppIdentify", new object[] {
                        payload}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a call started by BeginAppIdentify and has to receive the IAsyncResult that
        /// call returned. Faults and transport errors from the request are raised here rather than
        /// in the Begin method.
        /// </summary>
        public SO_DeviceAppIdentifyResp EndAppIdentify(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_DeviceAppIdentifyResp)(results[0]));
        }
        
        /// <summary>
        /// Same wrapped-literal pattern as AppIdentify, with register types for the request and
        /// response. A null payload goes out as a nil element, because IsNullable is set on the
        /// parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/AppRegister", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_DeviceAppRegisterResp AppRegister([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAppRegisterReq payload) {
            object[] results = this.Invoke("AppRegister", new object[] {
                        payload});
            return ((SO_DeviceAppRegisterResp)(results[0]));
        }
        
        /// <summary>
        /// Starts AppRegister asynchronously. Pair it with EndAppRegister, using the IAsyncResult
        /// this returns.
        /// </summary>
        public System.IAsyncResult BeginAppRegister(SO_DeviceAppRegisterReq payload, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AppRegister", new object[] {
                        payload}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes AppRegister and casts the only response entry. Errors from the exchange surface
        /// here.
        /// </summary>
        public SO_DeviceAppRegisterResp EndAppRegister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_DeviceAppRegisterResp)(results[0]));
        }
        
        /// <summary>
        /// Takes an SO_DeviceAuth and returns an SO_AppRegistered. Neither type's members appear
        /// here, so only the call shape is fixed: one nullable element out and one nullable element
        /// back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/AppsRegisteredGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_AppRegistered AppsRegisteredGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAuth model) {
            object[] results = this.Invoke("AppsRegisteredGet", new object[] {
                        model});
            return ((SO_AppRegistered)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of AppsRegisteredGet. The SO_DeviceAuth object goes into the request
        /// array in the same position as in the blocking call.
        /// </summary>
        public System.IAsyncResult BeginAppsRegisteredGet(SO_DeviceAuth model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AppsRegisteredGet", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes AppsRegisteredGet. A nil response element becomes a null SO_AppRegistered.
        /// </summary>
        public SO_AppRegistered EndAppsRegisteredGet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_AppRegistered)(results[0]));
        }
        
        /// <summary>
        /// The only operation whose argument is a bare string. Because IsNullable is true, a null
        /// itemType is sent as a nil element and an empty string as an empty element, so the server
        /// can tell the two apart.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/CloudItemGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_CloudItem CloudItemGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string itemType) {
            object[] results = this.Invoke("CloudItemGet", new object[] {
                        itemType});
            return ((SO_CloudItem)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of CloudItemGet, sending itemType exactly as the blocking call does.
        /// </summary>
        public System.IAsyncResult BeginCloudItemGet(string itemType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CloudItemGet", new object[] {
                        itemType}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes CloudItemGet. results[0] is the deserialized SO_CloudItem, or null if the
        /// response element was nil.
        /// </summary>
        public SO_CloudItem EndCloudItemGet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_CloudItem)(results[0]));
        }
        
        /// <summary>
        /// Sends an SO_DeviceRegister and receives an SO_DeviceDetails. Request and response use
        /// different types, so the cast at the end depends on the return type declared on this
        /// method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/DeviceRegister", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_DeviceDetails DeviceRegister([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceRegister model) {
            object[] results = this.Invoke("DeviceRegister", new object[] {
                        model});
            return ((SO_DeviceDetails)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of DeviceRegister. Complete it with EndDeviceRegister.
        /// </summary>
        public System.IAsyncResult BeginDeviceRegister(SO_DeviceRegister model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeviceRegister", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes DeviceRegister and returns the deserialized details, or null for a nil
        /// element.
        /// </summary>
        public SO_DeviceDetails EndDeviceRegister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_DeviceDetails)(results[0]));
        }
        
        /// <summary>
        /// Sends the same SO_DeviceAuth type as AppsRegisteredGet and gets back an SO_DeviceStatus,
        /// whose value-typed members each carry their own Specified flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/DeviceStatusGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_DeviceStatus DeviceStatusGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceAuth model) {
            object[] results = this.Invoke("DeviceStatusGet", new object[] {
                        model});
            return ((SO_DeviceStatus)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of DeviceStatusGet.
        /// </summary>
        public System.IAsyncResult BeginDeviceStatusGet(SO_DeviceAuth model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeviceStatusGet", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes DeviceStatusGet. Before reading ErrorCode, IsLoaner or IsLocked on the result,
        /// check their Specified flags.
        /// </summary>
        public SO_DeviceStatus EndDeviceStatusGet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_DeviceStatus)(results[0]));
        }
        
        /// <summary>
        /// An operation with a value-typed result, so the result comes back as two out parameters
        /// instead of a return value. XmlIgnore on the second one keeps it off the wire:
        /// XmlSerializer fills it in to tell whether the result element was present. The request
        /// carries no parameters, so an empty array is passed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/IsConnected", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void IsConnected(out bool IsConnectedResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool IsConnectedResultSpecified) {
            // results[0] is the deserialized bool and results[1] is the presence flag, in the
            // order the out parameters are declared.
            object[] results = this.Invoke("IsConnected", new object[0]);
            // If the response lacks the element, this holds false. That is the same as a real
            // false, so read the Specified flag before trusting it.
            IsConnectedResult = ((bool)(results[0]));
            IsConnectedResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Asynchronous start of IsConnected with an empty argument array. Both values are read in
        /// EndIsConnected.
        /// </summary>
        public System.IAsyncResult BeginIsConnected(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsConnected", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the same two entries as the blocking IsConnected: the value at index 0 and the
        /// presence flag at index 1.
        /// </summary>
        public void EndIsConnected(System.IAsyncResult asyncResult, out bool IsConnectedResult, out bool IsConnectedResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            IsConnectedResult = ((bool)(results[0]));
            IsConnectedResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Sends an SO_DeviceLoaner and gets an int result with its presence flag. For example, a
        /// response without the result element yields LoanerVerifyResult 0 and
        /// LoanerVerifyResultSpecified false, while an explicit 0 yields 0 and true.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/LoanerVerify", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LoanerVerify([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceLoaner model, out int LoanerVerifyResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool LoanerVerifyResultSpecified) {
            // The single model object is the only request entry, and the two out values are read
            // back by index below.
            object[] results = this.Invoke("LoanerVerify", new object[] {
                        model});
            LoanerVerifyResult = ((int)(results[0]));
            LoanerVerifyResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Asynchronous start of LoanerVerify. Its int result and flag come out of EndLoanerVerify.
        /// </summary>
        public System.IAsyncResult BeginLoanerVerify(SO_DeviceLoaner model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoanerVerify", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes LoanerVerify with the same index layout as the blocking form: value first,
        /// then presence flag.
        /// </summary>
        public void EndLoanerVerify(System.IAsyncResult asyncResult, out int LoanerVerifyResult, out bool LoanerVerifyResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            LoanerVerifyResult = ((int)(results[0]));
            LoanerVerifyResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Sends an SO_ManifestReq and returns an SO_ManifestResp, which derives from the request
        /// type. That is why SO_ManifestReq carries an XmlInclude for it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/ManifestGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SO_ManifestResp ManifestGet([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_ManifestReq model) {
            object[] results = this.Invoke("ManifestGet", new object[] {
                        model});
            return ((SO_ManifestResp)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of ManifestGet.
        /// </summary>
        public System.IAsyncResult BeginManifestGet(SO_ManifestReq model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ManifestGet", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes ManifestGet. Check ErrorCodeSpecified and whether Manifest is null on the
        /// result before walking the items.
        /// </summary>
        public SO_ManifestResp EndManifestGet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SO_ManifestResp)(results[0]));
        }
        
        /// <summary>
        /// Imports one SO_DeviceProductKey and returns an int with a presence flag. For value-typed
        /// fields on the model such as ProductId and SerialNumber, the matching Specified flags
        /// must be set, or those fields are not sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/ProductKeyImport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ProductKeyImport([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceProductKey model, out int ProductKeyImportResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool ProductKeyImportResultSpecified) {
            // Wraps the model as the one request entry. The int result and its flag come back at
            // indexes 0 and 1.
            object[] results = this.Invoke("ProductKeyImport", new object[] {
                        model});
            ProductKeyImportResult = ((int)(results[0]));
            ProductKeyImportResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Asynchronous start of ProductKeyImport.
        /// </summary>
        public System.IAsyncResult BeginProductKeyImport(SO_DeviceProductKey model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProductKeyImport", new object[] {
                        model}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes ProductKeyImport with the same value-then-flag layout as the blocking call.
        /// </summary>
        public void EndProductKeyImport(System.IAsyncResult asyncResult, out int ProductKeyImportResult, out bool ProductKeyImportResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            ProductKeyImportResult = ((int)(results[0]));
            ProductKeyImportResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Takes no arguments and returns the server's DateTime through an out value plus presence
        /// flag. If the element is missing, the value is DateTime.MinValue and the flag is false.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/ServerTimeGet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ServerTimeGet(out System.DateTime ServerTimeGetResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool ServerTimeGetResultSpecified) {
            // An empty argument array matches the operation's empty request wrapper.
            object[] results = this.Invoke("ServerTimeGet", new object[0]);
            ServerTimeGetResult = ((System.DateTime)(results[0]));
            ServerTimeGetResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Asynchronous start of ServerTimeGet with no arguments. The time is read in
        /// EndServerTimeGet.
        /// </summary>
        public System.IAsyncResult BeginServerTimeGet(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ServerTimeGet", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes ServerTimeGet. Kind and offset handling of the DateTime come from
        /// XmlSerializer's dateTime parsing, not from this code.
        /// </summary>
        public void EndServerTimeGet(System.IAsyncResult asyncResult, out System.DateTime ServerTimeGetResult, out bool ServerTimeGetResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            ServerTimeGetResult = ((System.DateTime)(results[0]));
            ServerTimeGetResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Sends an SO_DeviceSoftwareInstall and returns an int with its presence flag, using the
        /// same out-pair pattern as LoanerVerify and ProductKeyImport.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IDevice/DeviceLogSoftwareInstall", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeviceLogSoftwareInstall([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] SO_DeviceSoftwareInstall payload, out int DeviceLogSoftwareInstallResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool DeviceLogSoftwareInstallResultSpecified) {
            // The payload is the single request entry. Index 0 of the response is the int and
            // index 1 is whether it was present.
            object[] results = this.Invoke("DeviceLogSoftwareInstall", new object[] {
                        payload});
            DeviceLogSoftwareInstallResult = ((int)(results[0]));
            DeviceLogSoftwareInstallResultSpecified = ((bool)(results[1]));
        }
        
        /// <summary>
        /// Asynchronous start of DeviceLogSoftwareInstall.
        /// </summary>
        public System.IAsyncResult BeginDeviceLogSoftwareInstall(SO_DeviceSoftwareInstall payload, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeviceLogSoftwareInstall", new object[] {
                        payload}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes DeviceLogSoftwareInstall and unpacks the value and the presence flag by index.
        /// </summary>
        public void EndDeviceLogSoftwareInstall(System.IAsyncResult asyncResult, out int DeviceLogSoftwareInstallResult, out bool DeviceLogSoftwareInstallResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            DeviceLogSoftwareInstallResult = ((int)(results[0]));
            DeviceLogSoftwareInstallResultSpecified = ((bool)(results[1]));
        }
    }
    
    /// <summary>
    /// Request body for AppIdentify, holding two nullable strings. XmlType places its elements in
    /// the data-contract namespace the service expects, so changing that namespace would make the
    /// server fail to match the elements.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceAppIdentifyReq {
        
        private string accessKeyField;
        
        private string appProductKeyField;
        
        /// <summary>
        /// IsNullable=true sends a null string as an xsi:nil element instead of leaving the element
        /// out. The server therefore always receives an AccessKey element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccessKey {
            get {
                return this.accessKeyField;
            }
            set {
                this.accessKeyField = value;
            }
        }
        
        /// <summary>
        /// Same nil-on-null rule as AccessKey.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppProductKey {
            get {
                return this.appProductKeyField;
            }
            set {
                this.appProductKeyField = value;
            }
        }
    }
    
    /// <summary>
    /// Request body for ProductKeyImport. String members are always written, as nil when null. Each
    /// value-typed member has a bool Specified companion that decides whether its element is
    /// written at all, so those flags must be set along with the values.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceProductKey {
        
        /// <summary>
        /// Backing field for AccessKey. Null is sent as nil.
        /// </summary>
        private string accessKeyField;
        
        private string encryptionKeyField;
        
        /// <summary>
        /// Nullable backing for LotId. With LotIdSpecified true, a null here goes out as a nil
        /// element; with the flag false, no LotId element is written.
        /// </summary>
        private int? lotIdField;
        
        private bool lotIdFieldSpecified;
        
        private string partNumberField;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string productKeyField;
        
        private int serialNumberField;
        
        private bool serialNumberFieldSpecified;
        
        /// <summary>
        /// Written as nil when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccessKey {
            get {
                return this.accessKeyField;
            }
            set {
                this.accessKeyField = value;
            }
        }
        
        /// <summary>
        /// Written as nil when null, like the other string members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EncryptionKey {
            get {
                return this.encryptionKeyField;
            }
            set {
                this.encryptionKeyField = value;
            }
        }
        
        /// <summary>
        /// A nullable int marked IsNullable, so it has three outcomes on the wire: a value, nil,
        /// or, when LotIdSpecified is false, no element at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? LotId {
            get {
                return this.lotIdField;
            }
            set {
                this.lotIdField = value;
            }
        }
        
        /// <summary>
        /// Kept out of the XML by XmlIgnore. XmlSerializer reads it to decide whether LotId is
        /// written and sets it when a LotId element is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LotIdSpecified {
            get {
                return this.lotIdFieldSpecified;
            }
            set {
                this.lotIdFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written as nil when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PartNumber {
            get {
                return this.partNumberField;
            }
            set {
                this.partNumberField = value;
            }
        }
        
        /// <summary>
        /// A plain int with no nil option. For example, setting ProductId = 5 while leaving
        /// ProductIdSpecified false sends no ProductId element, so the server sees no value.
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
        /// Must be true for ProductId to be serialized.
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
        /// Written as nil when null.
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
        /// Written only when SerialNumberSpecified is true. A default 0 with the flag false is not
        /// sent.
        /// </summary>
        public int SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <summary>
        /// Controls whether SerialNumber is written. It is set on deserialization when the element
        /// is present.
        /// </summary>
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
    /// One entry of SO_ManifestResp.Manifest. It is filled in by the serializer from the response.
    /// Strings arrive as null when nil or absent, while each value-typed member pairs with a
    /// Specified flag that tells a real value from the type's default.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class ManifestItem {
        
        /// <summary>
        /// Holds 0 until an AppId element is read. appIdFieldSpecified records whether that
        /// happened.
        /// </summary>
        private int appIdField;
        
        private bool appIdFieldSpecified;
        
        private string appLinkField;
        
        private System.DateTime appModifiedDtField;
        
        private bool appModifiedDtFieldSpecified;
        
        private string appZoneField;
        
        private string fileTitleField;
        
        private string fileTypeField;
        
        private int fourthField;
        
        private bool fourthFieldSpecified;
        
        private string guideLinkField;
        
        private System.DateTime guideModifiedDtField;
        
        private bool guideModifiedDtFieldSpecified;
        
        private bool isUpcomingField;
        
        private bool isUpcomingFieldSpecified;
        
        private string logoLinkField;
        
        private System.DateTime logoModifiedDtField;
        
        private bool logoModifiedDtFieldSpecified;
        
        private int majorField;
        
        private bool majorFieldSpecified;
        
        private bool mandatoryField;
        
        private bool mandatoryFieldSpecified;
        
        private int minorField;
        
        private bool minorFieldSpecified;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private int thirdField;
        
        private bool thirdFieldSpecified;
        
        /// <summary>
        /// When AppIdSpecified is false, treat the value as unset rather than as id 0.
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
        /// Null when the element is nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppLink {
            get {
                return this.appLinkField;
            }
            set {
                this.appLinkField = value;
            }
        }
        
        /// <summary>
        /// DateTime.MinValue when no element was read. Check AppModifiedDtSpecified before
        /// comparing it to other dates.
        /// </summary>
        public System.DateTime AppModifiedDt {
            get {
                return this.appModifiedDtField;
            }
            set {
                this.appModifiedDtField = value;
            }
        }
        
        /// <summary>
        /// True only if an AppModifiedDt element was present in the response.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppModifiedDtSpecified {
            get {
                return this.appModifiedDtFieldSpecified;
            }
            set {
                this.appModifiedDtFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AppZone {
            get {
                return this.appZoneField;
            }
            set {
                this.appZoneField = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileTitle {
            get {
                return this.fileTitleField;
            }
            set {
                this.fileTitleField = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        /// <summary>
        /// An int that reads as 0 when absent. Read FourthSpecified to tell the difference.
        /// </summary>
        public int Fourth {
            get {
                return this.fourthField;
            }
            set {
                this.fourthField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for Fourth.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FourthSpecified {
            get {
                return this.fourthFieldSpecified;
            }
            set {
                this.fourthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GuideLink {
            get {
                return this.guideLinkField;
            }
            set {
                this.guideLinkField = value;
            }
        }
        
        /// <summary>
        /// DateTime.MinValue unless GuideModifiedDtSpecified is true.
        /// </summary>
        public System.DateTime GuideModifiedDt {
            get {
                return this.guideModifiedDtField;
            }
            set {
                this.guideModifiedDtField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for GuideModifiedDt.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GuideModifiedDtSpecified {
            get {
                return this.guideModifiedDtFieldSpecified;
            }
            set {
                this.guideModifiedDtFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Reads as false when absent, so an absent element looks like a real false unless
        /// IsUpcomingSpecified is checked.
        /// </summary>
        public bool IsUpcoming {
            get {
                return this.isUpcomingField;
            }
            set {
                this.isUpcomingField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for IsUpcoming.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsUpcomingSpecified {
            get {
                return this.isUpcomingFieldSpecified;
            }
            set {
                this.isUpcomingFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LogoLink {
            get {
                return this.logoLinkField;
            }
            set {
                this.logoLinkField = value;
            }
        }
        
        /// <summary>
        /// DateTime.MinValue unless LogoModifiedDtSpecified is true.
        /// </summary>
        public System.DateTime LogoModifiedDt {
            get {
                return this.logoModifiedDtField;
            }
            set {
                this.logoModifiedDtField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for LogoModifiedDt.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogoModifiedDtSpecified {
            get {
                return this.logoModifiedDtFieldSpecified;
            }
            set {
                this.logoModifiedDtFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// 0 when absent. Check MajorSpecified.
        /// </summary>
        public int Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for Major.
        /// </summary>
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
        /// False both when the element is absent and when the server sends false.
        /// MandatorySpecified tells these apart.
        /// </summary>
        public bool Mandatory {
            get {
                return this.mandatoryField;
            }
            set {
                this.mandatoryField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for Mandatory.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MandatorySpecified {
            get {
                return this.mandatoryFieldSpecified;
            }
            set {
                this.mandatoryFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// 0 when absent. Check MinorSpecified.
        /// </summary>
        public int Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for Minor.
        /// </summary>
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
        /// 0 when absent. Check ProductIdSpecified.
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
        /// Presence flag for ProductId.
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
        /// 0 when absent. Check ThirdSpecified.
        /// </summary>
        public int Third {
            get {
                return this.thirdField;
            }
            set {
                this.thirdField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for Third.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThirdSpecified {
            get {
                return this.thirdFieldSpecified;
            }
            set {
                this.thirdFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Request body for ManifestGet and base class of SO_ManifestResp. XmlInclude lets
    /// XmlSerializer, when handling this type, also recognize the derived type through xsi:type.
    /// Without it, reading or writing an SO_ManifestResp where this type is expected would fail.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SO_ManifestResp))]
    public class SO_ManifestReq {
        
        /// <summary>
        /// Backing field for LastUpdateDt. It is sent only when lastUpdateDtFieldSpecified is true.
        /// </summary>
        private System.DateTime lastUpdateDtField;
        
        private bool lastUpdateDtFieldSpecified;
        
        private int productIdField;
        
        private bool productIdFieldSpecified;
        
        private string zoneCodeField;
        
        /// <summary>
        /// Written only if LastUpdateDtSpecified is true. Setting the date alone, for example to a
        /// recent timestamp, sends nothing for it unless the flag is also set.
        /// </summary>
        public System.DateTime LastUpdateDt {
            get {
                return this.lastUpdateDtField;
            }
            set {
                this.lastUpdateDtField = value;
            }
        }
        
        /// <summary>
        /// Must be set to true for LastUpdateDt to reach the server. It is also set when reading a
        /// response that includes the element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastUpdateDtSpecified {
            get {
                return this.lastUpdateDtFieldSpecified;
            }
            set {
                this.lastUpdateDtFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written only when ProductIdSpecified is true.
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
        /// Presence flag for ProductId.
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
        /// The only reference-typed member here. Null is sent as a nil element, so it is always
        /// present in the request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ZoneCode {
            get {
                return this.zoneCodeField;
            }
            set {
                this.zoneCodeField = value;
            }
        }
    }
    
    /// <summary>
    /// Response body for ManifestGet. It inherits LastUpdateDt, ProductId and ZoneCode from the
    /// request type, so any of those the server returns land in the base-class properties next to
    /// ErrorCode and Manifest.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_ManifestResp : SO_ManifestReq {
        
        /// <summary>
        /// Backing field for ErrorCode. It is 0 until an element is read.
        /// </summary>
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        private ManifestItem[] manifestField;
        
        /// <summary>
        /// 0 when no ErrorCode element arrived. Check ErrorCodeSpecified before reading 0 as a code
        /// from the server.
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
        /// Presence flag for ErrorCode.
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
        
        /// <summary>
        /// XmlArray with IsNullable=true means a nil Manifest element gives null, while an element
        /// with no children gives an empty array. Callers walking the items need to handle both.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ManifestItem[] Manifest {
            get {
                return this.manifestField;
            }
            set {
                this.manifestField = value;
            }
        }
    }
    
    /// <summary>
    /// Response body for DeviceStatusGet. It holds nullable strings plus ErrorCode, IsLoaner and
    /// IsLocked, each with a presence flag, so every value-typed member has to be checked against
    /// its Specified companion.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    public class SO_DeviceStatus {
        
        private string assignedUserNameField;
        
        private string deviceNicknameField;
        
        private int errorCodeField;
        
        private bool errorCodeFieldSpecified;
        
        private bool isLoanerField;
        
        private bool isLoanerFieldSpecified;
        
        private bool isLockedField;
        
        private bool isLockedFieldSpecified;
        
        private string keyStatusField;
        
        private string orgNameField;
        
        private string orgReferenceField;
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AssignedUserName {
            get {
                return this.assignedUserNameField;
            }
            set {
                this.assignedUserNameField = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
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
        
        /// <summary>
        /// 0 when absent. Check ErrorCodeSpecified to tell a missing code from a real 0.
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
        /// Presence flag for ErrorCode.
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
        
        /// <summary>
        /// False both when absent and when explicitly false. IsLoanerSpecified tells which.
        /// </summary>
        public bool IsLoaner {
            get {
                return this.isLoanerField;
            }
            set {
                this.isLoanerField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for IsLoaner.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLoanerSpecified {
            get {
                return this.isLoanerFieldSpecified;
            }
            set {
                this.isLoanerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// False both when absent and when explicitly false. IsLockedSpecified tells which.
        /// </summary>
        public bool IsLocked {
            get {
                return this.isLockedField;
            }
            set {
                this.isLockedField = value;
            }
        }
        
        /// <summary>
        /// Presence flag for IsLocked.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLockedSpecified {
            get {
                return this.isLockedFieldSpecified;
            }
            set {
                this.isLockedFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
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
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgName {
            get {
                return this.orgNameField;
            }
            set {
                this.orgNameField = value;
            }
        }
        
        /// <summary>
        /// Null when nil or missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgReference {
            get {
                return this.orgReferenceField;
            }
            set {
                this.orgReferenceField = value;
            }
        }
    }
}
