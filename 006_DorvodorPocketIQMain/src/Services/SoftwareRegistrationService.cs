/*
 * Runs a background thread that finds installed applications not yet registered, asks the device
 * service which activation codes exist for this device, and registers the ones that match through
 * the activation code manager. Start creates the thread and its wake event. Refresh wakes the loop
 * early. Stop clears the running flag, signals the event, calls Abort on the wrapper and joins the
 * thread. Each pass sets RefreshState and fills RegisteredSoftware. It raises SoftwareRegistered
 * if anything was registered, then Refreshed, both on the worker thread. It then waits one hour,
 * or one minute after a failed service call.
 */
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using ApplicationId = Dorvodor.IQ.Platform.ActivationCodeDecoder.ApplicationId;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.DeviceService;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class SoftwareRegistrationService : ISoftwareRegistrationService, IDisposable
    {
        /// <summary>
        /// Wait used after a pass whose GetRegisteredApplications call did not return Success, so
        /// that a failure is retried sooner.
        /// </summary>
        private const int PollFailureInterval = 60000;   // 1 minute
        /// <summary>
        /// Wait used after a completed pass, including one that found nothing to register.
        /// </summary>
        private const int PollSuccessInterval = 3600000; // 1 hour

        private readonly IActivationCodeManagerService activationCodeManagerService;
        private readonly IDeviceServiceWrapper deviceServiceWrapper;

        private Thread thread;
        private AutoResetEvent refreshEvent;
        /// <summary>
        /// Pending while a pass runs; Refresh reads it to avoid signalling during a pass.
        /// </summary>
        private RefreshState refreshState;
        /// <summary>
        /// Cleared by Stop and read by the worker loop, its per-application check and the Running
        /// property; volatile so each read sees the latest write.
        /// </summary>
        private volatile bool running;
        /// <summary>
        /// The same list instance is cleared at the start of every pass, refilled on the worker
        /// thread, returned by RegisteredSoftware and handed to SoftwareRegistered handlers.
        /// </summary>
        private readonly List<VehicleApplication> registeredSoftware = new List<VehicleApplication>();

        [InjectionConstructor]
        public SoftwareRegistrationService([ServiceDependency] IActivationCodeManagerService activationCodeManagerService, [ServiceDependency] IDeviceServiceWrapper deviceServiceWrapper)
        {
            this.activationCodeManagerService = activationCodeManagerService;
            this.deviceServiceWrapper = deviceServiceWrapper;
        }

        public event EventHandler Refreshed;

        public event EventHandler<GenericEventArgs<List<VehicleApplication>>> SoftwareRegistered;

        public RefreshState RefreshState { get { return refreshState; } }

        public List<VehicleApplication> RegisteredSoftware { get { return registeredSoftware; } }

        /// <summary>
        /// Becomes false as soon as Stop clears the flag, even before the worker thread has exited.
        /// </summary>
        public bool Running { get { return thread != null && running; } }

        /// <summary>
        /// Throws when the service is not running. During a pending pass no signal is sent, because
        /// the AutoResetEvent would stay set and make the loop start a second pass as soon as the
        /// current one ends. When the loop is idle, the signal ends its wait early.
        /// </summary>
        public void Refresh()
        {
            if (!Running)
            {
                throw new InvalidOperationException("Service isn't running");
            }

            if (refreshState != RefreshState.Pending)
            {
                refreshEvent.Set();
            }
        }

        public void Start()
        {
            // Does nothing if a thread already exists. Stop sets thread back to null, so a stopped
            // service can be started again. IsBackground means the thread does not keep the
            // process alive.
            if (thread == null && !running)
            {
                running = true;
                refreshEvent = new AutoResetEvent(false);
                thread = new Thread(SoftwareRegistrationThread);
                thread.IsBackground = true;
                thread.Name = "Software Registration Thread";
                thread.Start();
            }
        }

        public void Stop()
        {
            if (thread != null)
            {
                running = false;

                // Signal the event so the thread can exit
                refreshEvent.Set();

                // Join blocks the caller until the loop returns. The event is closed only
                // afterwards, so the worker never waits on a closed handle.
                deviceServiceWrapper.Abort();
                thread.Join();
                thread = null;
                refreshEvent.Close();
            }
        }

        private void SoftwareRegistrationThread()
        {
            while (running)
            {
                // Reset on each pass; only a non-Success service response lowers it to the
                // one-minute interval.
                int sleepInterval = PollSuccessInterval;
                // Pending is set before the list is cleared, so Refresh will not signal while the
                // list is being rebuilt.
                refreshState = RefreshState.Pending;
                registeredSoftware.Clear();

                // Get the list of unregistered software
                IList<VehicleApplication> applications = activationCodeManagerService.GetInstalledApplicationsFromCache();
                // PocketDiagnostics is never a candidate, even when it is unregistered.
                List<VehicleApplication> unregisteredApplications = (from i in applications
                                                                     where !i.IsRegistered && i.ApplicationId != ApplicationId.PocketDiagnostics
                                                                     select i).ToList();

                // With no candidates, no service call is made and the pass counts as Complete.
                if (unregisteredApplications.Count > 0)
                {
                    SO_DeviceAuth header = new SO_DeviceAuth
                    {
                        ProductId = (int)activationCodeManagerService.ProductId,
                        ProductIdSpecified = true,
                        ProductKey = activationCodeManagerService.DeviceProductKey,
                        SerialNumber = activationCodeManagerService.SerialNumber,
                        SerialNumberSpecified = true
                    };

                    AppRegistered[] registered;

                    // Get the list of activation codes the device needs
                    DeviceResponseCode responseCode = deviceServiceWrapper.GetRegisteredApplications(header, out registered);

                    if (responseCode == DeviceResponseCode.Success)
                    {
                        foreach (var unregisteredApplication in unregisteredApplications)
                        {
                            // Checked per application, so Stop does not wait for the remaining
                            // registrations.
                            if (!Running)
                            {
                                break;
                            }

                            // A server entry matches on application id and major version only. For
                            // example, an installed version 3.1 matches an entry with Major 3
                            // whatever its Minor. SingleOrDefault throws if two entries match, and
                            // returns null when none does, which leaves that application
                            // unregistered for this pass.
                            AppRegistered registeredApplication = (from i in registered
                                                                   where i.AppId == (int)unregisteredApplication.ApplicationId
                                                                       && i.Major == unregisteredApplication.Version.Major
                                                                   select i).SingleOrDefault();

                            if (registeredApplication != null)
                            {
                                // Register the app
                                var activationCode = new ActivationCode((ApplicationId)registeredApplication.AppId, activationCodeManagerService.SerialNumber, Encoding.ASCII.GetBytes(registeredApplication.ActivationCode), new Version(registeredApplication.Major, registeredApplication.Minor));

                                // The code is built from the server's app id, version and ASCII
                                // bytes of its code string, with this device's serial number. Only
                                // a true result re-reads the application from the cache into the
                                // result list.
                                if (activationCodeManagerService.RegisterApplication(activationCode))
                                {
                                    var app = activationCodeManagerService.GetInstalledApplicationFromCache(unregisteredApplication.ApplicationId);
                                    registeredSoftware.Add(app);
                                }
                            }
                        }

                        // The cache update and SoftwareRegistered happen only when at least one
                        // registration returned true and Stop has not been called.
                        if (registeredSoftware.Count > 0 && Running)
                        {
                            activationCodeManagerService.UpdateInstalledApplicationsCache();
                            OnSoftwareRegistered();
                        }

                        // Complete even when no entry matched or every registration returned
                        // false.
                        refreshState = RefreshState.Complete;
                    }
                    else
                    {
                        refreshState = RefreshState.Failed;
                        sleepInterval = PollFailureInterval;
                    }
                }
                else
                {
                    refreshState = RefreshState.Complete;
                }

                // Skipped once Stop has cleared the running flag.
                if (Running)
                {
                    OnRefreshed();
                }

                // Returns after the interval or when Refresh or Stop sets the event; the while
                // condition then decides whether another pass runs.
                refreshEvent.WaitOne(sleepInterval);
            }
        }

        private void OnRefreshed()
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the check and the call cannot cause a null invocation.
            var temp = Refreshed;

            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }

        private void OnSoftwareRegistered()
        {
            var temp = SoftwareRegistered;

            if (temp != null)
            {
                // Handlers receive the live list, which the next pass clears.
                temp(this, new GenericEventArgs<List<VehicleApplication>>(registeredSoftware));
            }
        }

        /// <summary>
        /// Dispose only stops the thread; it leaves the service in the same state as Stop.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
        }
    }
}
