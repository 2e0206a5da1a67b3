/*
 * Registers an application product key entered in the product key view. Applying a key shows a
 * busy dialog and hands the key to a thread-pool worker. The worker checks the key's characters,
 * identifies it through the device service and registers it remotely. It then either marks the
 * installed application as registered with the activation code manager or, if no matching
 * application is cached, starts a search for updates. Every outcome is marshalled back to the UI
 * thread through RootWorkItem.Invoke, where RegisterSoftwareComplete or the chained refresh
 * handlers hide the busy dialog and prompt the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;

namespace Dorvodor.PocketIQ.Main.Views
{
    class ProductKeyPresenter
    {
        #region inner types

        /// <summary>
        /// Immutable bundle of what local registration needs. It combines the application ID and
        /// version from the identify response with the entered key and the activation code returned
        /// by remote registration.
        /// </summary>
        class ApplicationSoftware
        {
            public ApplicationSoftware(ApplicationId applicationId, byte major, byte minor, string key,
                                       string activationCode)
            {
                ApplicationId = applicationId;
                Major = major;
                Minor = minor;
                Key = key;
                ActivationCode = activationCode;
            }

            public string ActivationCode { get; private set; }
            public ApplicationId ApplicationId { get; private set; }
            public byte Major { get; private set; }
            public byte Minor { get; private set; }
            public string Key { get; private set; }
        }

        #endregion

        /// <summary>
        /// Subscribes to the view's apply event at construction, so the presenter reacts to every
        /// key the user applies for as long as the view lives.
        /// </summary>
        public ProductKeyPresenter(IProductKeyView view)
        {
            View = view;
            View.ProductKeyApplied += View_ProductKeyApplied;
        }

        public IProductKeyView View { get; private set; }
        /// <summary>
        /// These dependencies are filled in by the OpenNETCF.IoC container rather than the
        /// constructor, so they are unset until the presenter has been injected.
        /// </summary>
        [ServiceDependency] IActivationCodeManagerService ActivationCodeManagerService { get; set; }
        [ServiceDependency] IDeviceServiceWrapper DeviceServiceWrapper { get; set; }
        [ServiceDependency] IDeviceStatusService DeviceStatusService { get; set; }
        [ServiceDependency] IMessageDialogService MessageDialogService { get; set; }
        [ServiceDependency] ISoftwareRegistrationService SoftwareRegistrationService { get; set; }
        [ServiceDependency] ISoftwareUpdateService SoftwareUpdateService { get; set; }
        [ServiceDependency] ITaskDialogService TaskDialogService { get; set; }

        #region event handlers

        /// <summary>
        /// Runs on the UI thread. It shows the busy dialog first, then reads View.ProductKey here
        /// and passes it as the work item state, so the worker never touches the view.
        /// </summary>
        void View_ProductKeyApplied(object sender, EventArgs e)
        {
            TaskDialogService.Show(Strings.RegisteringSoftware);
            ThreadPool.QueueUserWorkItem(RegisterSoftwareThread, View.ProductKey);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Looks up the cached installed applications by application ID and major version only, so
        /// any minor version counts as installed. SingleOrDefault returns null when nothing matches
        /// and throws if two cached entries share the ID and major version.
        /// </summary>
        VehicleApplication GetInstalledVehicleApplication(ApplicationSoftware application)
        {
            IList<VehicleApplication> vehicleApplications = ActivationCodeManagerService.GetInstalledApplicationsFromCache();
            VehicleApplication vehicleApplication = vehicleApplications.SingleOrDefault(a => a.ApplicationId == application.ApplicationId && a.Version.Major == application.Major);
            return vehicleApplication;
        }

        /// <summary>
        /// Runs on the worker thread. It builds an ActivationCode from the device serial number,
        /// the ASCII bytes of the returned activation code and a major.minor version. For example,
        /// major 2 and minor 5 give version 2.5. It then reports success or the failure string on
        /// the UI thread.
        /// </summary>
        void RegisterSoftwareLocally(ApplicationSoftware application)
        {
            // Register the software with the Activation Code Manager service
            var activationCode = new ActivationCode(application.ApplicationId, ActivationCodeManagerService.SerialNumber, Encoding.ASCII.GetBytes(application.ActivationCode), new Version(application.Major, application.Minor));
            // The Boolean result alone decides the outcome. A null message is passed on success
            // because RegisterSoftwareComplete only needs it on failure.
            bool registered = ActivationCodeManagerService.RegisterApplication(activationCode);

            // Run this part on the UI thread
            RootWorkItem.Invoke((Action)(() => RegisterSoftwareComplete(registered, registered ? null : Strings.FailedToRegisterApplication)));
        }

        /// <summary>
        /// Worker-thread body. Steps run in order (character check, identify, already-registered
        /// check, remote registration, local registration or install), and each exit ends with
        /// exactly one call marshalled to the UI thread.
        /// </summary>
        void RegisterSoftwareThread(object state)
        {
            // Validate the product key and retrieve the application ID
            string productKey = state as string;

            // This regex should work for the DORVODOR appid and for the eDiagnostics activation codes.
            var regEx = new Regex("[ABCDEFGHJKLMNPQRSTUVWXYZ23456789]{13}");
            // The character class leaves out I, O, 0 and 1. IsMatch is not anchored, so it
            // succeeds when the key contains any run of thirteen characters from that set.
            if (!regEx.IsMatch(productKey))
            {
                // The busy dialog is still up, so failures go through RegisterSoftwareComplete,
                // which hides it before showing the message.
                RootWorkItem.Invoke((Action)(() => RegisterSoftwareComplete(false, Strings.ProductKeyContainsInvalidCharacters)));
                return;
            }

            SO_DeviceAppIdentifyResp identifyResponse;
            DeviceResponseCode responseCode = DeviceServiceWrapper.IdentifyApplication(productKey,
                                                                                      out identifyResponse);
            // Any code other than Success is turned into a user message by the lookup, and the
            // worker stops before contacting the registration side.
            if (responseCode != DeviceResponseCode.Success)
            {
                // Run this part on the UI thread
                string message = DeviceResponseCodeLookup.GetMessage(responseCode);
                RootWorkItem.Invoke((Action)(() => RegisterSoftwareComplete(false, message)));
                return;
            }

            // Check to see if the application is registered already
            if (String.Compare(identifyResponse.KeyStatus
                               , "Registered"
                               , StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Run this part on the UI thread
                string message = string.Format(Strings.ApplicationAlreadyRegistered, identifyResponse.PartName);
                RootWorkItem.Invoke((Action)(() => RegisterSoftwareComplete(false, message)));
                return;
            }

            // Register the software with Urs
            var request = new SO_DeviceAppRegisterReq();
            request.AppProductKey = productKey;
            request.OrgReference = DeviceStatusService.OrgReference;
            request.ProductId = (int) ActivationCodeManagerService.ProductId;
            // The Specified flags accompany the value-type fields they follow and are set to true
            // alongside them.
            request.ProductIdSpecified = true;
            request.ProductKey = ActivationCodeManagerService.DeviceProductKey;
            request.SerialNumber = ActivationCodeManagerService.SerialNumber;
            request.SerialNumberSpecified = true;
            request.UserName = DeviceStatusService.OwnerId;
            string activationCode;
            RegistrationResponseCode registrationResponseCode = DeviceServiceWrapper.RegisterApplication(request, out activationCode);
            if (registrationResponseCode != RegistrationResponseCode.Success)
            {
                // Run this part on the UI thread
                string message = RegistrationResponseCodeLookup.GetMessage(registrationResponseCode);
                RootWorkItem.Invoke((Action) (() => RegisterSoftwareComplete(false, message)));
                return;
            }

            // Register the software locally
            ApplicationSoftware application =
                new ApplicationSoftware((ApplicationId) identifyResponse.AppId, (byte) identifyResponse.Major
                                        , (byte) identifyResponse.Minor, productKey, activationCode);
            // A cached match decides between updating its registration locally and treating the
            // application as not installed.
            VehicleApplication vehicleApplication = GetInstalledVehicleApplication(application);
            if (vehicleApplication != null)
            {
                // A local entry that is already registered ends with the same already-registered
                // message, but this time it uses the local description instead of the part name.
                if (vehicleApplication.IsRegistered)
                {
                    // Run this part on the UI thread
                    string message = string.Format(Strings.ApplicationAlreadyRegistered, vehicleApplication.Description);
                    RootWorkItem.Invoke((Action)(() => RegisterSoftwareComplete(false, message)));
                }
                else
                {
                    // We need to update the registration status for the local certificates
                    RegisterSoftwareLocally(application);
                }
            }
            else
            {
                // The application isn't installed, so we need to install it
                // Run this part on the UI thread
                RootWorkItem.Invoke((Action)SearchForUpdates);
            }
        }

        /// <summary>
        /// UI-thread completion for the direct registration paths. It always hides the busy dialog.
        /// On success it starts a cache refresh and asks whether to activate more applications: Yes
        /// clears the key for another entry, and No returns to the previous view. The update list
        /// is refreshed in both cases.
        /// </summary>
        void RegisterSoftwareComplete(bool registered, string errorMessage)
        {
            TaskDialogService.Hide();
            if (registered)
            {
                ActivationCodeManagerService.BeginUpdateInstalledApplicationsCache();

                View.ShowErrorMessage(errorMessage);

                if (MessageDialogService.Show(Strings.ApplicationRegistered, Strings.ActivateApplications,
                                              MessageViewButtons.YesNo,
                                              MessageViewType.Question) == MessageViewResult.Yes)
                {
                    View.ProductKey = null;
                }
                else
                {
                    CommonWorkspaces.Body.Show(View.PreviousView);
                }
                SoftwareUpdateService.Refresh();
            }
            else
            {
                View.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Subscribes before calling Refresh so a completion raised during Refresh is not missed.
        /// </summary>
        void SearchForUpdates()
        {
            TaskDialogService.Show(Strings.SearchingForUpdates);

            SoftwareUpdateService.UpdatesRefreshed += SoftwareUpdateService_UpdatesRefreshed;
            SoftwareUpdateService.Refresh();
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once per search and does not pile up across
        /// repeated attempts.
        /// </summary>
        void SoftwareUpdateService_UpdatesRefreshed(object sender, EventArgs e)
        {
            SoftwareUpdateService.UpdatesRefreshed -= SoftwareUpdateService_UpdatesRefreshed;

            // Run this part on the UI thread
            RootWorkItem.Invoke((Action)(() =>
                                             {
                                                 // If updates are available, the user is asked to
                                                 // install them to finish registration. OK opens the
                                                 // software update view, and Cancel clears the key.
                                                 if (SoftwareUpdateService.Updates.Count > 0)
                                                 {
                                                     TaskDialogService.Hide();
                                                     if (MessageDialogService.Show(
                                                         Strings.
                                                             InstallApplicationToCompleteRegistration,
                                                         Strings.ActivateApplications,
                                                         MessageViewButtons.OKCancel,
                                                         MessageViewType.Question) == MessageViewResult.OK)
                                                     {
                                                         NavigationService.ShowSoftwareUpdateView();
                                                     }
                                                     else
                                                     {
                                                         View.ProductKey = null;
                                                     }
                                                 }
                                                 else
                                                 {
                                                     // No updates: the busy text switches and a
                                                     // registration refresh follows, using the same
                                                     // subscribe, refresh and self-unsubscribe pattern.
                                                     TaskDialogService.Show(Strings.SearchingForActivations);

                                                     SoftwareRegistrationService.Refreshed +=
                                                         SoftwareRegistrationService_Refreshed;
                                                     SoftwareRegistrationService.Refresh();
                                                 }
                                             }));
        }

        /// <summary>
        /// Final step of the install path. The busy dialog is hidden in every case. If the refresh
        /// reports no registered software, no message is shown and the view stays open.
        /// </summary>
        void SoftwareRegistrationService_Refreshed(object sender, EventArgs e)
        {
            SoftwareRegistrationService.Refreshed -= SoftwareRegistrationService_Refreshed;

            // Run this part on the UI thread
            RootWorkItem.Invoke((Action)(() =>
                                             {
                                                 TaskDialogService.Hide();

                                                 if (SoftwareRegistrationService.
                                                     RegisteredSoftware.Count > 0)
                                                 {
                                                     // Builds one line per registered application,
                                                     // formatted as description, a space and the version,
                                                     // for example "Engine 2.1". The list is shown in a
                                                     // single information dialog before returning to the
                                                     // previous view.
                                                     StringBuilder registeredList = new StringBuilder();
                                                     foreach (VehicleApplication vehicleApplication in
                                                         SoftwareRegistrationService.RegisteredSoftware)
                                                     {
                                                         registeredList.AppendFormat("{0} {1}",
                                                                                     vehicleApplication.Description,
                                                                                     vehicleApplication.Version);
                                                         registeredList.AppendLine();
                                                     }
                                                     MessageDialogService.Show(
                                                         string.Format(
                                                             Strings.ApplicationsWereRegistered,
                                                             registeredList),
                                                         Strings.ActivationSuccessful,
                                                         MessageViewButtons.OK,
                                                         MessageViewType.Information);
                                                     CommonWorkspaces.Body.Show(View.PreviousView);
                                                 }
                                             }));
        }

        #endregion
    }
}
