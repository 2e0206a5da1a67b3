/*
 * Wraps each Device proxy operation in one method that builds or forwards the request, runs it
 * through the base class's Invoke and turns the outcome into a response code. Invoke yields an int
 * code and hands the response back through an out parameter. Each method then lets a specified
 * ErrorCode replace that code and, where needed, fills its out value with an empty object or array
 * so callers can read it without a null check.
 */
using Dorvodor.IQ.Urs.DeviceService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// IDeviceServiceWrapper over the Device proxy at serviceAddress + "Device.svc". A response's
    /// ErrorCode, when present, is the code returned. Out values are never null after a call,
    /// except the activation code.
    /// </summary>
    public class DeviceServiceWrapper : ServiceWrapperBase<Device>, IDeviceServiceWrapper
    {
        public DeviceServiceWrapper(string serviceAddress)
            : base(serviceAddress, "Device.svc")
        {
        }

        public DeviceResponseCode IdentifyApplication(string productKey, out SO_DeviceAppIdentifyResp response)
        {
            var request = new SO_DeviceAppIdentifyReq { AppProductKey = productKey };

            int code = Invoke(c => c.AppIdentify(request), out response);

            // A null response becomes an empty one, while a specified ErrorCode replaces the
            // Invoke code even when that code is nonzero, unlike RegisterApplication and
            // GetRegisteredApplications.
            if (response == null)
                response = new SO_DeviceAppIdentifyResp();
            else if (response.ErrorCodeSpecified)
                code = response.ErrorCode;

            // The cast has no range check, so a server code such as 7 becomes
            // (DeviceResponseCode)7, which the lookup's default branch reports as error 7.
            return (DeviceResponseCode)code;
        }

        public RegistrationResponseCode RegisterApplication(SO_DeviceAppRegisterReq request, out string activationCode)
        {
            SO_DeviceAppRegisterResp response;

            int code = Invoke(c => c.AppRegister(request), out response);

            // ErrorCode is read only when Invoke returned 0, so a nonzero Invoke code is kept and
            // response is never dereferenced.
            if (code == 0 && response.ErrorCodeSpecified)
                code = response.ErrorCode;

            // Any nonzero code, for example 3 for a rejected product key, leaves the activation
            // code null.
            activationCode = code == 0 ? response.ActivationCode : null;

            return (RegistrationResponseCode)code;
        }

        public DeviceResponseCode GetRegisteredApplications(SO_DeviceAuth deviceAuth, out AppRegistered[] registered)
        {
            SO_AppRegistered response;

            int code = Invoke(c => c.AppsRegisteredGet(deviceAuth), out response);

            if (code == 0 && response.ErrorCodeSpecified)
                code = response.ErrorCode;

            // Apps is used only on success and when set; otherwise an empty array is returned.
            registered = code == 0 && response.Apps != null ? response.Apps : new AppRegistered[0];

            return (DeviceResponseCode)code;
        }

        public DeviceResponseCode GetManifest(SO_ManifestReq request, out SO_ManifestResp response)
        {
            int code = Invoke(c => c.ManifestGet(request), out response);

            if (response == null)
                response = new SO_ManifestResp();
            else if (response.ErrorCodeSpecified)
                code = response.ErrorCode;

            // This runs after the null replacement, so Manifest is non-null for both new and
            // returned responses.
            if (response.Manifest == null)
                response.Manifest = new ManifestItem[0];

            return (DeviceResponseCode)code;
        }

        public RegistrationResponseCode RegisterDevice(SO_DeviceRegister deviceRegister, out SO_DeviceDetails details)
        {
            int code = Invoke(c => c.DeviceRegister(deviceRegister), out details);

            if (details == null)
                details = new SO_DeviceDetails();
            else if (details.ErrorCodeSpecified)
                code = details.ErrorCode;

            return (RegistrationResponseCode)code;
        }

        public DeviceResponseCode GetDeviceStatus(SO_DeviceAuth deviceAuth, out SO_DeviceStatus deviceStatus)
        {
            int code = Invoke(c => c.DeviceStatusGet(deviceAuth), out deviceStatus);

            if (deviceStatus == null)
                deviceStatus = new SO_DeviceStatus();
            else if (deviceStatus.ErrorCodeSpecified)
                code = deviceStatus.ErrorCode;

            return (DeviceResponseCode)code;
        }
    }
}
