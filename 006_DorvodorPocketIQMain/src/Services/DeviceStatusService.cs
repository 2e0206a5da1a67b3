/*
 * Keeps the device's registration status and owner details in step with the device and account web
 * services by polling them on one background thread. Start launches the thread, Refresh wakes it
 * early through the shared AutoResetEvent, and Stop clears Running, wakes the thread and joins it;
 * Dispose also closes the event. Each pass asks for the device status and publishes nickname,
 * organisation and registration through the read-only properties. When registered, it copies
 * organisation and assigned-user details into the owner settings and saves them; when not
 * registered, it wipes the owner. After each pass DeviceStatusRefreshed is raised on the worker
 * thread, which then sleeps for an interval picked by the outcome.
 */
namespace Dorvodor.PocketIQ.Main.Services
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Infrastructure.Entities;
    using Infrastructure.Services;
    using IQ.Common;
    using IQ.Urs;
    using IQ.Urs.AccountService;
    using IQ.Urs.DeviceService;
    using OpenNETCF.IoC;
    using Common;

    public class DeviceStatusService : IDeviceStatusService, IDisposable
    {
        /// <summary>
        /// Wait after a failed status call whose code is not int.MinValue: 15 * 60 * 1000 ms, i.e.
        /// 15 minutes.
        /// </summary>
        private const int PollIntervalGeneralFailure = 15 * 60 * 1000;

        /// <summary>
        /// Wait after a status call whose response code has the integer value int.MinValue: 30
        /// seconds.
        /// </summary>
        private const int PollIntervalConnectFailure = 30 * 1000;

        /// <summary>
        /// Wait after a successful status call: one hour, unless Refresh wakes the thread sooner.
        /// </summary>
        private const int PollIntervalSuccess = 60 * 60 * 1000;

        /// <summary>
        /// Compared with the returned KeyStatus using ordinal string equality, so any other
        /// spelling or casing counts as unregistered.
        /// </summary>
        private const string KeyStatusRegistered = "Registered";
        
        private readonly IAccountServiceWrapper accountServiceWrapper;

        private readonly IActivationCodeManagerService activationCodeManagerService;

        private readonly IDeviceServiceWrapper deviceServiceWrapper;

        private readonly IOwnerSettings ownerSettings;

        /// <summary>
        /// Created anew on each Start. Refresh and Stop signal it to end the worker's timed wait
        /// early; being auto-reset, several Sets before the wait collapse into one wake-up.
        /// </summary>
        private AutoResetEvent refreshEvent;

        private Thread thread;

        [InjectionConstructor]
        public DeviceStatusService(
            [ServiceDependency] IAccountServiceWrapper accountServiceWrapper,
            [ServiceDependency] IActivationCodeManagerService activationCodeManagerService,
            [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper,
            [ServiceDependency] IOwnerSettings ownerSettings)
        {
            this.accountServiceWrapper = accountServiceWrapper;
            this.activationCodeManagerService = activationCodeManagerService;
            this.deviceServiceWrapper = deviceServiceWrapper;
            this.ownerSettings = ownerSettings;
            // The status properties keep their defaults (null, false) until the worker's first
            // pass completes.
            RefreshState = RefreshState.NotRefreshing;
        }

        /// <summary>
        /// Raised on the device status thread, not the caller's thread, after each pass that was
        /// not cut short by Stop, whether the pass succeeded or failed.
        /// </summary>
        public event EventHandler DeviceStatusRefreshed;

        /// <summary>
        /// Set by every status call; only DeviceResponseCode.None is treated as success.
        /// </summary>
        public DeviceResponseCode LastResponse { get; private set; }
            
        public string DeviceNickname { get; private set; }

        public string OrgName { get; private set; }

        public string OrgReference { get; private set; }

        public string OwnerId { get; private set; }

        /// <summary>
        /// Reads through to the shared owner settings, whose Owner object the worker replaces when
        /// the device is not registered.
        /// </summary>
        public Owner Owner
        {
            get { return ownerSettings.Owner; }
        }

        /// <summary>
        /// Owner file that the worker deletes whenever the status shows the device as not
        /// registered.
        /// </summary>
        private static string OwnerInformationPath
        {
            get
            {
                return Path.Combine(Paths.ApplicationDirectory, "Owner.xml");
            }
        }

        /// <summary>
        /// Written only by the worker thread: Refreshing at the start of each pass, then
        /// RefreshedSuccessfully or RefreshFailed once the status call returns.
        /// </summary>
        public RefreshState RefreshState { get; private set; }

        public bool Registered { get; private set; }

        public bool Running { get; private set; }

        /// <summary>
        /// Throws unless Start has run. A request during the status call is dropped, because that
        /// pass is about to publish fresh state. Once the call has returned, the state is no longer
        /// Refreshing, so a request during the owner-detail calls sets the event and another pass
        /// follows at once.
        /// </summary>
        public void Refresh()
        {
            if (!Running)
            {
                throw new InvalidOperationException("Service isn't running");
            }

            if (RefreshState != RefreshState.Refreshing)
            {
                refreshEvent.Set();
            }
        }

        /// <summary>
        /// A second Start while running does nothing. As a background thread, the worker does not
        /// keep the process alive.
        /// </summary>
        public void Start()
        {
            if (!Running)
            {
                Running = true;

                refreshEvent = new AutoResetEvent(false);

                thread = new Thread(DeviceStatusThread);
                thread.IsBackground = true;
                thread.Name = "Device Status Thread";

                thread.Start();
            }
        }

        /// <summary>
        /// Clearing Running before Set lets the woken thread leave its loop. Join then waits for
        /// the current pass to end, which can include a pending web service call, since Running is
        /// only checked between calls.
        /// </summary>
        public void Stop()
        {
            if (Running)
            {
                Running = false;

                refreshEvent.Set();

                thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// Builds the request from the activation code manager's product id, key and serial number
        /// plus the caller's values, and discards the returned details. On
        /// RegistrationResponseCode.None it requests a refresh so the new registration appears
        /// without waiting an hour; that Refresh throws InvalidOperationException if the service is
        /// not running.
        /// </summary>
        public RegistrationResponseCode RegisterDevice(string orgReference, string username, string franchiseId, string deviceNickname)
        {
            SO_DeviceDetails details;

            var deviceRegister = new SO_DeviceRegister
                                     {
                                         FranchiseId = franchiseId,
                                         OrgReference = orgReference,
                                         ProductId = (int) activationCodeManagerService.ProductId,
                                         ProductIdSpecified = true,
                                         ProductKey = activationCodeManagerService.DeviceProductKey,
                                         SerialNumber = activationCodeManagerService.SerialNumber,
                                         SerialNumberSpecified = true,
                                         UserName = username,
										 DeviceNickname =  deviceNickname
                                     };

            var response = deviceServiceWrapper.RegisterDevice(deviceRegister, out details);

            if (response == RegistrationResponseCode.None)
            {
                Refresh();
            }

            return response;
        }

        /// <summary>
        /// Worker loop started by Start. Running is checked at the loop head and after every
        /// blocking service call, so a Stop during a call returns without publishing results or
        /// raising the event.
        /// </summary>
        private void DeviceStatusThread()
        {
            SO_DeviceStatus deviceStatus;

            // Built once per thread, so the credentials are read from the activation code manager
            // only when Start launches the thread.
            var deviceAuth = new SO_DeviceAuth
                                 {
                                     ProductId = (int)activationCodeManagerService.ProductId,
                                     ProductIdSpecified = true,
                                     ProductKey = activationCodeManagerService.DeviceProductKey,
                                     SerialNumber = activationCodeManagerService.SerialNumber,
                                     SerialNumberSpecified = true
                                 };

            int interval = PollIntervalSuccess;
            
            while (Running)
            {
                RefreshState = RefreshState.Refreshing;

                LastResponse = deviceServiceWrapper.GetDeviceStatus(deviceAuth, out deviceStatus);

                if (!Running)
                {
                    return;
                }

                if (LastResponse == DeviceResponseCode.None)
                {
                    DeviceNickname = deviceStatus.DeviceNickname;
                    OrgName = deviceStatus.OrgName;
                    OrgReference = deviceStatus.OrgReference;
                    OwnerId = deviceStatus.AssignedUserName;
                    // Registered is true only for an exact match with KeyStatusRegistered.
                    Registered = deviceStatus.KeyStatus == KeyStatusRegistered;

                    RefreshState = RefreshState.RefreshedSuccessfully;

                    if (Registered)
                    {
                        SO_OrgDetails orgDetails;

                        // If GetOrg fails, orgDetails may be unset, so it is read only on
                        // success.
                        UserResponseCode userResponseCode = accountServiceWrapper.GetOrg(deviceStatus.OrgReference, out orgDetails); 
                        if (!Running)
                        {
                            return;
                        }

                        if (userResponseCode == UserResponseCode.None)
                        {
                            // Organisation fields are copied and saved only when GetOrg succeeds;
                            // on failure the previous owner values stay.
                            ownerSettings.Owner.Address1 = orgDetails.Address1;
                            ownerSettings.Owner.Address2 = orgDetails.Address2;
                            ownerSettings.Owner.City = orgDetails.City;
                            ownerSettings.Owner.OrganizationName = orgDetails.OrgName;
                            ownerSettings.Owner.OrganizationReference = orgDetails.OrgReference;
                            ownerSettings.Owner.Country = orgDetails.Country;
                            ownerSettings.Owner.CompanyPhone = orgDetails.OrgPhone;
                            ownerSettings.Owner.Region = orgDetails.Region;
                            ownerSettings.Owner.PostalCode = orgDetails.PostalCode;

                            ownerSettings.Save();
                        }

                        // With an assigned user, that user's details are fetched using the device
                        // credentials and organisation reference; without one, the user fields are
                        // cleared and saved.
                        if (!string.IsNullOrEmpty(deviceStatus.AssignedUserName))
                        {
                            var user = new SO_DeviceOrgUser
                                           {
                                               OrgReference = deviceStatus.OrgReference,
                                               ProductId = (int) activationCodeManagerService.ProductId,
                                               ProductIdSpecified = true,
                                               ProductKey = activationCodeManagerService.DeviceProductKey,
                                               SerialNumber = activationCodeManagerService.SerialNumber,
                                               SerialNumberSpecified = true,
                                               UserName = deviceStatus.AssignedUserName
                                           };

                            SO_UserDetails userDetails;

                            userResponseCode = accountServiceWrapper.GetUser(user, out userDetails);
                            
                            if (!Running)
                            {
                                return;
                            }

                            if (userResponseCode == UserResponseCode.None)
                            {
                                ownerSettings.Owner.Email = userDetails.Email;
                                ownerSettings.Owner.FullName = userDetails.FullName;
                                ownerSettings.Owner.Username = userDetails.Username;
                                ownerSettings.Owner.UserPhone = userDetails.UserPhone;

                                ownerSettings.Save();
                            }
                        }
                        else
                        {
                            ownerSettings.Owner.Email = null;
                            ownerSettings.Owner.FullName = null;
                            ownerSettings.Owner.Username = null;
                            ownerSettings.Owner.UserPhone = null;

                            ownerSettings.Save();
                        }

                    }
                    else
                    {
                        // Not registered: the owner file is deleted and the settings are reset to
                        // a fresh Owner, so no earlier organisation or user details remain.
                        FileHelper.DeleteFile(OwnerInformationPath);

                        ownerSettings.Owner = new Owner();
                        ownerSettings.Save();
                    }

                    // The hourly interval applies even if GetOrg or GetUser failed; only the
                    // status call decides the interval.
                    interval = PollIntervalSuccess;
                }
                else
                {
                    // On failure all published status is cleared and Registered is false, but the
                    // saved owner settings are left as they were.
                    DeviceNickname = null;
                    OrgName = null;
                    OrgReference = null;
                    OwnerId = null;
                    Registered = false;

                    RefreshState = RefreshState.RefreshFailed;

                    // Example: a code whose integer value is int.MinValue retries after 30
                    // seconds; any other failure code waits 15 minutes.
                    interval = (int) LastResponse == int.MinValue
                                   ? PollIntervalConnectFailure
                                   : PollIntervalGeneralFailure;
                }
                                             
                OnDeviceStatusRefreshed();

                // Returns early when Refresh or Stop signals the event; otherwise the loop polls
                // again after interval milliseconds.
                refreshEvent.WaitOne(interval);
            }
        }

        private void OnDeviceStatusRefreshed()
        {
            if (DeviceStatusRefreshed != null)
            {
                DeviceStatusRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stop joins the worker before the event is closed, so the thread is no longer waiting on
        /// it. If Start never ran, Stop does nothing and refreshEvent is null, so nothing is
        /// closed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);

            Stop();

            if (refreshEvent != null)
            {
                refreshEvent.Close();
            }
        }
    }
}
