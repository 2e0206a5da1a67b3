/*
 * Runs the vehicle connect and disconnect sequences on two background workers and tracks the
 * resulting connection state. BeginConnect stores the auto-id items, moves the state to Connecting
 * and starts the connect worker. That worker creates a module per item, registers them family by
 * family, swaps in fallback applications for critical modules, counts usage and starts query
 * threads, and its completion handler sets Connected or Disconnected from the worker's boolean
 * result. BeginDisconnect moves Connected to Disconnecting, and the disconnect worker unsubscribes
 * fault code groups and unregisters the client's modules. Power and connection-status
 * notifications from the client feed ConnectPending and DisconnectPending and raise the pending
 * events, leaving listeners to call the Begin methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OpenNETCF.IoC;
using Dorvodor.CE.ComponentModel;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class ConnectionService : IDisposable
    {
        /// <summary>
        /// Module id the code treats specially: usage counting skips it, its presence in
        /// AutoIdItems makes VehicleLinkIsValid true whatever the power source, and
        /// RegisterByFamily pauses two seconds after each module whenever any module in the list
        /// has it.
        /// </summary>
        private const int XvdsManualEntryToolModuleId = 1048;

        private readonly XvdsClient xvdsClient;
        private readonly IActivationCodeManagerService activationCodeManagerService;

        private BackgroundWorker backgroundWorkerConnect;
        private BackgroundWorker backgroundWorkerDisconnect;

        private ConnectionType connectionType;
        /// <summary>
        /// Last power source seen, seeded from the client in the constructor and changed only by
        /// power notifications that differ from it; ConnectPending and DisconnectPending read it.
        /// </summary>
        private PowerSource currentPowerSource;
        /// <summary>
        /// Latch so VehiclePendingDisconnect fires at most once per connection; it is cleared
        /// whenever the state enters Connected or Disconnected.
        /// </summary>
        private bool pendingDisconnectOneShot;

        [InjectionConstructor]
        public ConnectionService([ServiceDependency] XvdsClient xvdsClient, [ServiceDependency] IActivationCodeManagerService activationCodeManagerService)
        {
            connectionType = ConnectionType.Disconnected;

            backgroundWorkerConnect = new BackgroundWorker();
            backgroundWorkerConnect.DoWork += backgroundWorkerConnect_DoWork;
            backgroundWorkerConnect.RunWorkerCompleted += backgroundWorkerConnect_RunWorkerCompleted;

            backgroundWorkerDisconnect = new BackgroundWorker();
            backgroundWorkerDisconnect.DoWork += backgroundWorkerDisconnect_DoWork;
            backgroundWorkerDisconnect.RunWorkerCompleted += backgroundWorkerDisconnect_RunWorkerCompleted;

            this.xvdsClient = xvdsClient;
            this.xvdsClient.ConnectionStatusReceived += xvdsClient_ConnectionStatusReceived;
            this.xvdsClient.PowerNotificationReceived += xvdsClient_PowerNotificationReceived;

            this.activationCodeManagerService = activationCodeManagerService;

            currentPowerSource = xvdsClient.PowerState.PowerSource;

            SessionId = Guid.Empty;
        }

	    public event ConnectVehicleEventHandler ConnectVehicleStateChanged;

        public event EventHandler ConnectionTypeChanged;

        public event ProceedWithModulesEventHandler ProceedToLoadFallbackApplications;

        public event ProceedWithModulesEventHandler ProceedWithFailedModules;

        public event EventHandler VehiclePendingConnect;

        public event EventHandler VehiclePendingDisconnect;

        /// <summary>
        /// Set by BeginConnect and read by the connect worker and VehicleLinkIsValid; it is null
        /// until the first BeginConnect and is cleared in place on entering Disconnected, which
        /// empties the list object the caller passed in.
        /// </summary>
        public IList<AutoIdItem> AutoIdItems { get; private set; }

        public ConnectionType ConnectionType
        {
            get { return connectionType; }
            // Assigning the current value does nothing; a real change resets the latch and session
            // id for Connected or Disconnected, leaves them alone for Connecting or Disconnecting,
            // then raises ConnectionTypeChanged on the thread that made the assignment.
            private set
            {
                if (connectionType != value)
                {
                    connectionType = value;
                    switch (connectionType)
                    {
                        case ConnectionType.Connected:
                            pendingDisconnectOneShot = false;
                            // Each successful connect gets a fresh session id, while Guid.Empty
                            // marks that no session exists.
                            SessionId = Guid.NewGuid();
                            break;
                        case ConnectionType.Disconnected:
                            // Reached only after BeginConnect has stored AutoIdItems, since the
                            // state starts as Disconnected and only BeginConnect moves it away
                            // from there.
                            AutoIdItems.Clear();
                            pendingDisconnectOneShot = false;
                            SessionId = Guid.Empty;
                            break;
                    }

                    OnConnectionTypeChanged(EventArgs.Empty);
                }
            }
        }

        public Guid SessionId { get; private set; }

        /// <summary>
        /// True when ignition powers the device but nothing is connected, for example power source
        /// Ignition with state Disconnected; Connecting does not count.
        /// </summary>
        public bool ConnectPending
        {
            get { return (currentPowerSource == PowerSource.Ignition) && (connectionType == ConnectionType.Disconnected); }
        }

        /// <summary>
        /// True while connected but powered from something other than ignition; Disconnecting does
        /// not count.
        /// </summary>
        public bool DisconnectPending
        {
            get { return (currentPowerSource != PowerSource.Ignition) && (connectionType == ConnectionType.Connected); }
        }

        /// <summary>
        /// Ignored unless Disconnected, so a second call while Connecting or Connected does
        /// nothing; the change to Connecting raises ConnectionTypeChanged before the worker starts.
        /// </summary>
        public void BeginConnect(IList<AutoIdItem> autoIdItems)
        {
            if (ConnectionType == ConnectionType.Disconnected)
            {
                AutoIdItems = autoIdItems;
                ConnectionType = ConnectionType.Connecting;
                backgroundWorkerConnect.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Ignored unless Connected; the change to Disconnecting is raised before the worker
        /// starts.
        /// </summary>
        public void BeginDisconnect()
        {
            if (ConnectionType == ConnectionType.Connected)
            {
                ConnectionType = ConnectionType.Disconnecting;
                backgroundWorkerDisconnect.RunWorkerAsync();
            }
        }

        private void OnConnectionTypeChanged(EventArgs e)
        {
            if (ConnectionTypeChanged != null)
            {
                ConnectionTypeChanged(this, e);
            }
        }

	    private void OnConnectVehicleStateChanged(ConnectVehicleEventArgs e)
		{
            if (ConnectVehicleStateChanged != null)
            {
				ConnectVehicleStateChanged(this, e);
            }
		}

        private void OnVehiclePendingConnect(EventArgs e)
        {
            if (VehiclePendingConnect != null)
            {
                VehiclePendingConnect(this, e);
            }
        }

        /// <summary>
        /// Fires at most once until the state next becomes Connected or Disconnected, even if later
        /// status messages still report every module lost.
        /// </summary>
        private void OnVehiclePendingDisconnect(EventArgs e)
        {
            if (!pendingDisconnectOneShot)
            {
                pendingDisconnectOneShot = true;
                if (VehiclePendingDisconnect != null)
                {
                    VehiclePendingDisconnect(this, e);
                }
            }
        }

        /// <summary>
        /// Counts each distinct UsageCountModuleId once, from modules that registered successfully,
        /// are visible and are not the manual entry tool; for example, two modules sharing usage id
        /// 7 add a single count. The cache refresh starts only when at least one count was added.
        /// </summary>
        private void IncrementUsageCounts(IList<Module> modules)
        {
            var usedCountGuids = new List<int>();
            foreach (var module in modules)
            {
                if (module.RegistrationStatus == RegistrationStatus.Success &&
                    module.Visible &&
                    module.ModuleId != XvdsManualEntryToolModuleId &&
                    !usedCountGuids.Contains(module.UsageCountModuleId))
                {
                    usedCountGuids.Add(module.UsageCountModuleId);
                    activationCodeManagerService.IncrementUsageCount(module.UsageCountModuleId);
                }
            }

            if (usedCountGuids.Count > 0)
            {
                // looking up the App Names might take a while, so make it asynchronous
                activationCodeManagerService.BeginUpdateInstalledApplicationsCache();
            }
        }

        /// <summary>
        /// Creates one module per auto-id item, in input order, so an empty list yields no modules.
        /// </summary>
        private List<Module> CreateModules(IList<AutoIdItem> autoIdItems)
        {
            var modules = new List<Module>();
            foreach (var autoIdItem in autoIdItems)
            {
                var module = xvdsClient.CreateModule(autoIdItem);
                modules.Add(module);
            }

            return modules;
        }

        /// <summary>
        /// Returns true only if the families register without the link failing, the fallback
        /// handler agrees to proceed, and the link is still valid afterwards. The handler is asked
        /// only when critical top-level modules are left unregistered and a handler is attached;
        /// with no handler attached, proceeding is assumed.
        /// </summary>
        private bool RegisterModules(List<Module> modules)
        {
            OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.RegisteringModules, modules));
            var familyIndexes = modules.Select(m => m.FamilyIndex).Distinct().ToList();
            if (RegisterByFamily(modules, familyIndexes))
            {
                // Critical modules with no parent (ParentModuleId 0) that still failed to register
                // are the ones offered for fallback loading.
                var criticalOrphanUnregisteredModules = modules.Where(m => m.Critical && (m.ParentModuleId == 0) && !m.Registered).ToList();
                var proceedWithModules = true;
                if ((criticalOrphanUnregisteredModules.Count > 0) && (ProceedToLoadFallbackApplications != null))
                {
                    proceedWithModules = ProceedToLoadFallbackApplications(criticalOrphanUnregisteredModules);
                }

                if (proceedWithModules)
                {
                    if (!VehicleLinkIsValid())
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Registers families in the order their index first appears, and modules within a family
        /// in list order. It returns false only when the link turns invalid before a module
        /// registers, after raising Failed. A family with an unregistered critical module has all
        /// its registered members unregistered, but the loop goes on and still returns true.
        /// </summary>
        private bool RegisterByFamily(List<Module> modules, IEnumerable<int> familyIndexes)
        {
            foreach (var familyIndex in familyIndexes)
            {
                var childModules = modules.Where(m => m.FamilyIndex == familyIndex).ToList();
                foreach (var module in childModules)
                {
                    if (!VehicleLinkIsValid())
                    {
                        OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                        return false;
                    }

                    if (module.Register())
                    {
                        module.UpdateModuleInformation();

                        // Unit type follows the user's Metric setting, and any other setting maps
                        // to ImpEnc.
                        module.UnitType = (Settings.Units == UnitOfMeasure.Metric) ? UnitType.Metric : UnitType.ImpEnc;
                    }

                    if (modules.Any(o => o.ModuleId == XvdsManualEntryToolModuleId))
                    {
                        Thread.Sleep(2 * 1000); // Apparently the vehicle needs a bit of time to process the unit type settings.
                    }
                }

                var criticalChildModules = childModules.Where(m => m.Critical && !m.Registered).ToList();
                if (criticalChildModules.Count > 0)
                {
                    foreach (var module in childModules)
                    {
                        if (module.Registered)
                        {
                            module.Unregister();
                        }
                    }
                }

                // Progress is reported once per family, carrying only that family's modules.
                OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.RegisteringModules, childModules));
            }

            return true;
        }

        /// <summary>
        /// Builds the list the connect worker continues with and keeps only critical modules.
        /// Registered ones, and those with no positive FallbackModuleId, stay as they are. An
        /// unregistered one with a positive fallback id is replaced by a new module built from its
        /// fields, with the fallback id as both module id and usage id.
        /// </summary>
        private List<Module> LoadFallbackApplications(List<Module> modules)
        {
            var newModules = new List<Module>();
            foreach (var module in modules)
            {
                if (module.Critical)
                {
                    if (module.FallbackModuleId > 0)
                    {
                        if (module.Registered)
                        {
                            newModules.Add(module);
                            continue;
                        }

                        var autoIdItem = new AutoIdItem()
                        {
                            ApplicationName = module.FallbackApplicationName,
                            Channel = module.Channel,
                            EcuId = (short)module.EcuId,
                            EcuLongName = module.Name,
                            EcuShortName = module.ShortName,
                            FamilyIndex = (short)module.FamilyIndex,
                            IsCritical = module.Critical,
                            IsVisible = module.Visible,
                            ModuleId = (short)module.FallbackModuleId,
                            Protocol = module.Protocol,
                            UsageCountModuleId = (short)module.FallbackModuleId
                        };

                        var newModule = xvdsClient.CreateModule(autoIdItem);

                        if (newModule.Register())
                        {
                            newModule.UpdateModuleInformation();
                            newModule.UnitType = (Settings.Units == UnitOfMeasure.Metric) ? UnitType.Metric : UnitType.ImpEnc;
                        }

                        // Added whether or not registration succeeded, so a failed fallback shows
                        // up in the caller's unregistered list.
                        newModules.Add(newModule);
                    }
                    else
                    {
                        newModules.Add(module);
                    }
                }
            }

            return newModules;
        }

        /// <summary>
        /// True when at least one module is registered and either none failed or the attached
        /// ProceedWithFailedModules handler agrees. For example, 3 registered and 1 failed with no
        /// handler gives false, and 0 registered always gives false.
        /// </summary>
        private bool ProceedWithCurrentModules(List<Module> registeredModules, List<Module> unregisteredModules)
        {
            return ((registeredModules.Count > 0) && ((unregisteredModules.Count <= 0) || ((ProceedWithFailedModules != null) && ProceedWithFailedModules(unregisteredModules))));
        }

        private static void StartQueryThreads(List<Module> registeredModules)
        {
            foreach (var module in registeredModules)
            {
                module.StartVehicleApplicationQueryThread();
            }
        }

        /// <summary>
        /// Reads the client's live power state rather than currentPowerSource, so it reflects
        /// ignition at the moment of the check; the manual entry tool among AutoIdItems skips the
        /// power check.
        /// </summary>
        private bool VehicleLinkIsValid()
        {
            if (AutoIdItems != null)
            {
                if (AutoIdItems.Any(o => o.ModuleId == XvdsManualEntryToolModuleId))
                {
                    return true;
                }
            }

            return xvdsClient.PowerState.PowerSource == PowerSource.Ignition;
        }

        private void backgroundWorkerConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Result starts false so every early return reports failure to the completion handler.
            e.Result = false;
            var modules = CreateModules(AutoIdItems);
            if (RegisterModules(modules))
            {
                modules = LoadFallbackApplications(modules);
                // Only visible modules decide whether to proceed; hidden ones are neither counted
                // nor reported as failed.
                var registeredModules = modules.Where(m => m.Registered && m.Visible).ToList();
                var unregisteredModules = modules.Where(m => !m.Registered && m.Visible).ToList();

                if (ProceedWithCurrentModules(registeredModules, unregisteredModules))
                {
                    if (AutoIdItems.Count > 0) // don't increment counts on the empty Xvds Manual Entry Tool
                    {
                        IncrementUsageCounts(registeredModules);
                    }

                    // Query threads start for every module the client holds, not just the
                    // registered list built here.
                    StartQueryThreads(xvdsClient.Modules.ToList());
                }
                else
                {
                    // On refusal every client module is unregistered, not only those registered in
                    // this attempt.
                    foreach (var module in xvdsClient.Modules)
                    {
                        module.Unregister();
                    }

                    OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                    return;
                }

                // The link is checked once more after the query threads start; if ignition is
                // gone, Failed is raised and Result stays false.
                if (VehicleLinkIsValid())
                {
                    OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Connected, modules));
                    e.Result = true;
                    return;
                }

                OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
                return;
            }

            // RegisterModules failed, so the registrations made in this attempt are undone before
            // reporting Failed.
            var registeredModules1 = modules.Where(m => (m.Registered)).ToList();
            foreach (var module in registeredModules1)
            {
                module.Unregister();
            }

            OnConnectVehicleStateChanged(new ConnectVehicleEventArgs(ConnectVehicleState.Failed));
        }

        void backgroundWorkerConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception in the worker is treated as a failed connect.
            if (e.Error != null)
            {
                ConnectionType = ConnectionType.Disconnected;
                return;
            }

            // A true result means Connected, and fault code groups are subscribed only after the
            // state has changed.
            if ((bool)e.Result == true)
            {
                ConnectionType = ConnectionType.Connected;
                xvdsClient.SubscribeFaultCodeGroups();
            }
            else
            {
                ConnectionType = ConnectionType.Disconnected;
            }
        }

        private void backgroundWorkerDisconnect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Fault code groups are unsubscribed before modules are unregistered, the reverse of
            // the connect order.
            xvdsClient.UnsubscribeFaultCodeGroups();

            foreach (var module in xvdsClient.Modules)
            {
                module.Unregister();
            }
        }

        void backgroundWorkerDisconnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Sets Disconnected whether or not the worker threw.
            ConnectionType = ConnectionType.Disconnected;
        }

        private void xvdsClient_ConnectionStatusReceived(object sender, ConnectionStatusReceivedEventArgs e)
        {
            // Acts only while Connected; All is true for an empty collection, so with no modules
            // any status message raises the pending disconnect.
            if (connectionType == ConnectionType.Connected)
            {
                if (xvdsClient.Modules.All(m => m.ConnectionStatus == ConnectionStatus.Lost))
                {
                    OnVehiclePendingDisconnect(EventArgs.Empty);
                }
            }
        }

        private void xvdsClient_PowerNotificationReceived(object sender, PowerNotificationReceivedEventArgs e)
        {
            // Only a change of power source matters; a switch to ignition while Disconnected
            // raises VehiclePendingConnect, and any other change just updates the stored source.
            if (currentPowerSource != e.PowerSource)
            {
                currentPowerSource = e.PowerSource;
                if (ConnectPending)
                {
                    OnVehiclePendingConnect(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Releases both workers; the handlers attached to the client in the constructor stay
        /// attached.
        /// </summary>
        public void Dispose()
        {
            if (backgroundWorkerConnect != null)
            {
                backgroundWorkerConnect.Dispose();
            }

            if (backgroundWorkerDisconnect != null)
            {
                backgroundWorkerDisconnect.Dispose();
            }
        }
    }
}
