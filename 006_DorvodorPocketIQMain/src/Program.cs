using System;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main
{
    /// <summary>
    /// The program's start: loads the settings, registers the services in the order their
    /// constructors and [ServiceDependency] properties need them, and runs MainForm.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Environment variable holding the base address of the registration web services.
        /// </summary>
        public const string ServiceAddressVariable = "DORVODOR_URS_ADDRESS";

        private const string DefaultServiceAddress = "http://127.0.0.1:8731/WebServices/";

        [STAThread]
        public static void Main()
        {
            Application.Run(Start());
        }

        /// <summary>
        /// Loads the settings, registers the services and creates MainForm with the invoker and
        /// the body workspace registered. Call on the thread that runs MainForm.
        /// </summary>
        public static MainForm Start()
        {
            Settings.Load();
            // The time-zone stand-in makes the zone kept the program's zone in its class constructor: run here at the start,
            // as on the device, without listing the zones.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TimeZoneData).TypeHandle);
            CustomResourceManager.Instance.Culture = new CultureInfo(Settings.Language);
            RebexHttps.Register();
            RebexHttps.SetProxy(PocketIQProxy.GetProxy() ?? new WebProxy());

            RegisterServices();

            MainForm mainForm = new MainForm();
            RootWorkItem.Items.Add(mainForm, "IOCEventInvoker");
            RootWorkItem.Workspaces.Add(Infrastructure.Constants.CommonWorkspaces.Body, "workspace:Body");
            return mainForm;
        }

        /// <summary>
        /// Registers every service MainForm, its screens and the plug-ins get from RootWorkItem.Services.
        /// Call on the UI thread (MessageDialogService builds a form).
        /// </summary>
        public static void RegisterServices()
        {
            string address = Environment.GetEnvironmentVariable(ServiceAddressVariable);
            if (string.IsNullOrEmpty(address))
            {
                address = DefaultServiceAddress;
            }

            ServiceCollection services = RootWorkItem.Services;

            // outside clients and settings
            services.Add(new XvdsClient());
            services.Add<IOwnerSettings>(new OwnerSettings());
            services.Add<IPrinterSettings>(new PrinterSettings());
            services.Add<IAccountServiceWrapper>(new AccountServiceWrapper(address));
            services.Add<IDeviceServiceWrapper>(new DeviceServiceWrapper(address));
            services.Add(new SnapshotRecorder());
            services.AddNew<DateTimeService, IDateTimeService>();

            // services without dependencies
            services.AddNew<ActivationCodeManagerService, IActivationCodeManagerService>();
            services.AddNew<KeypadService, IKeypadService>();
            services.AddNew<TaskDialogService, ITaskDialogService>();
            services.AddNew<MessageDialogService, IMessageDialogService>();
            services.AddNew<KeepAliveService>();
            services.AddNew<StorageCardService, IStorageCardService>();
            services.AddNew<SignalStrengthService, ISignalStrengthService>();
            services.AddNew<AccessPointService, IAccessPointService>();
            services.AddNew<NetworkAdapterService, INetworkAdapterService>();

            // services built on the ones above
            services.AddNew<DeviceStatusService, IDeviceStatusService>();
            services.AddNew<SoftwareRegistrationService, ISoftwareRegistrationService>();
            services.AddNew<LocalManifestDiscoveryService, ILocalManifestDiscoveryService>();
            services.AddNew<RemoteManifestDiscoveryService, IRemoteManifestDiscoveryService>();
            services.AddNew<SoftwareUpdateService, ISoftwareUpdateService>();
            services.AddNew<InstallerService, IInstallerService>();
            services.AddNew<UninstallerService, IUninstallerService>();
            services.AddNew<ConnectionService>();
            services.AddNew<ModuleService>();
            services.AddNew<ScanVehicleService, IScanVehicleService>();
            services.AddNew<GuiExtensionService>();
        }
    }
}
