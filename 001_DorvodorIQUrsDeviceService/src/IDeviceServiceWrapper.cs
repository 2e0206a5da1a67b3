using Dorvodor.IQ.Urs.DeviceService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// The device service as the program calls it: blocking calls that report every failure as
    /// a response code, never as an exception.
    /// </summary>
    public interface IDeviceServiceWrapper
    {
        DeviceResponseCode IdentifyApplication(string productKey, out SO_DeviceAppIdentifyResp response);

        RegistrationResponseCode RegisterApplication(SO_DeviceAppRegisterReq request, out string activationCode);

        DeviceResponseCode GetRegisteredApplications(SO_DeviceAuth deviceAuth, out AppRegistered[] registered);

        DeviceResponseCode GetManifest(SO_ManifestReq request, out SO_ManifestResp response);

        RegistrationResponseCode RegisterDevice(SO_DeviceRegister deviceRegister, out SO_DeviceDetails details);

        DeviceResponseCode GetDeviceStatus(SO_DeviceAuth deviceAuth, out SO_DeviceStatus deviceStatus);

        /// <summary>
        /// Cancels the calls in progress; they return ConnectionFailure.
        /// </summary>
        void Abort();
    }
}
