/*
 * Static methods open each screen of the main body workspace and start the app's workflows. Most
 * screen methods follow one path. They fetch or create the view from RootWorkItem.SmartParts by
 * its key, then look up the presenter in RootWorkItem.Items, building and registering one around
 * that view only when none is there. Next they copy the caller's arguments and callbacks onto the
 * presenter or view, record the part that is active now as the view's PreviousView, and show the
 * view in CommonWorkspaces.Body. Because views and presenters are registered once and then reused,
 * values passed on one call replace those passed on an earlier showing of the same screen.
 * ShowPreviousView walks back along the PreviousView links, and the workflow methods fetch or
 * create a workflow object in RootWorkItem.Items and call its Start or Exit.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.Snapshot;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Main.Views;
using Dorvodor.PocketIQ.Main.Workflows;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using OpenNETCF.Net.NetworkInformation;
using System.Drawing;
using System.IO;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Holds no fields of its own. The views, presenters and workflows it reaches live in
    /// RootWorkItem.SmartParts and RootWorkItem.Items under keys from Constants, and what is on
    /// screen lives in CommonWorkspaces.Body, so calls from anywhere in the app act on the same
    /// shared instances.
    /// </summary>
    internal class NavigationService
    {
        #region Public Methods
        /// <summary>
        /// Opens the About screen. The presenter is created on the first call only; later calls
        /// find it under its key and reuse it.
        /// </summary>
        public static void ShowAboutView()
        {
            // GetOrCreate returns the view already registered under this key, or creates and
            // registers one, so the same view object comes back on later calls.
            AboutView smartPart = RootWorkItem.SmartParts.GetOrCreate<AboutView>(Constants.SmartParts.About);

            // Get yields null while nothing is registered under the key, and that is the only case
            // in which a new presenter is built below.
            AboutPresenter presenter = RootWorkItem.Items.Get<AboutPresenter>(Constants.Presenters.About);
            if (presenter == null)
            {
                // The presenter is built around the view fetched above. Registering it under the
                // same key used for the lookup makes the null check fail on later calls, so this
                // wiring runs once; the lookup and the Add must use one key or a fresh presenter
                // would be built on each call.
                presenter = new AboutPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.About);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // PreviousView is assigned before Show while ActiveSmartPart still returns the screen
            // being left; read after Show it would return this view itself. For example, opening
            // About from Configure leaves About.PreviousView pointing at Configure.
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the account details screen with the same fetch, create-once, record-previous and
        /// show sequence; nothing from the caller is passed to the presenter.
        /// </summary>
        public static void ShowAccountDetailsView()
        {
            AccountDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<AccountDetailsView>(Constants.SmartParts.AccountDetails);

            AccountDetailsPresenter presenter = RootWorkItem.Items.Get<AccountDetailsPresenter>(Constants.Presenters.AccountDetails);
            if (presenter == null)
            {
                presenter = new AccountDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.AccountDetails);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the screen for activating applications; no arguments are copied onto the
        /// presenter, only the back link is refreshed.
        /// </summary>
        public static void ShowActivateApplicationsView()
        {
            ActivateApplicationsView smartPart = RootWorkItem.SmartParts.GetOrCreate<ActivateApplicationsView>(Constants.SmartParts.ActivateApplications);

            ActivateApplicationsPresenter presenter = RootWorkItem.Items.Get<ActivateApplicationsPresenter>(Constants.Presenters.ActivateApplications);
            if (presenter == null)
            {
                presenter = new ActivateApplicationsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ActivateApplications);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the activation code screen for one vehicle application, handing it to the shared
        /// presenter so it replaces the application from any earlier call.
        /// </summary>
        public static void ShowActivationCodeView(VehicleApplication application)
        {
            ActivationCodeView smartPart = RootWorkItem.SmartParts.GetOrCreate<ActivationCodeView>(Constants.SmartParts.ActivationCode);

            ActivationCodePresenter presenter = RootWorkItem.Items.Get<ActivationCodePresenter>(Constants.Presenters.ActivationCode);
            if (presenter == null)
            {
                presenter = new ActivationCodePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ActivationCode);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // Set after the back link but before Show, so the presenter already holds the new
            // application when the view is displayed.
            presenter.VehicleApplication = application;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the admin screen through the usual create-once sequence, recording the active part
        /// as its way back.
        /// </summary>
        public static void ShowAdminView()
        {
            AdminView smartPart = RootWorkItem.SmartParts.GetOrCreate<AdminView>(Constants.SmartParts.Admin);

            AdminPresenter presenter = RootWorkItem.Items.Get<AdminPresenter>(Constants.Presenters.Admin);
            if (presenter == null)
            {
                presenter = new AdminPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Admin);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the advanced tools screen; the lookup spans two lines but follows the same
        /// create-once pattern as the other screens.
        /// </summary>
        public static void ShowAdvancedToolsView()
        {
            AdvancedToolsView smartPart =
                RootWorkItem.SmartParts.GetOrCreate<AdvancedToolsView>(Constants.SmartParts.AdvancedTools);

            AdvancedToolsPresenter presenter = RootWorkItem.Items.Get<AdvancedToolsPresenter>(Constants.Presenters.AdvancedTools);
            if (presenter == null)
            {
                presenter = new AdvancedToolsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.AdvancedTools);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the bus diagnostics screen through the usual sequence, with no caller data passed
        /// on.
        /// </summary>
        public static void ShowBusDiagnosticsView()
        {
            BusDiagnosticsView smartPart = RootWorkItem.SmartParts.GetOrCreate<BusDiagnosticsView>(Constants.SmartParts.BusDiagnostics);

            BusDiagnosticsPresenter presenter = RootWorkItem.Items.Get<BusDiagnosticsPresenter>(Constants.Presenters.BusDiagnostics);
            if (presenter == null)
            {
                presenter = new BusDiagnosticsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.BusDiagnostics);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Overload without a selection callback. It passes null for categorySelectedCallback and
        /// uses the caller's previous view, so Back leads to that view rather than to whatever is
        /// active now.
        /// </summary>
        public static void ShowChangeSessionView(CategoryType categoryType, string headerText, ISmartPart previousView)
        {
            ShowChangeSessionView(categoryType, headerText, null, previousView);
        }

        /// <summary>
        /// Overload that takes a selection callback and records the active part as the way back.
        /// For example, called while Live Data is showing, Back on the session screen returns to
        /// Live Data.
        /// </summary>
        public static void ShowChangeSessionView(CategoryType categoryType, string headerText, Action<CategoryType, Category> categorySelectedCallback)
        {
            ShowChangeSessionView(categoryType, headerText, categorySelectedCallback, CommonWorkspaces.Body.ActiveSmartPart);
        }

        /// <summary>
        /// Full form reached by both overloads. Unlike most screens here, the view is fetched only
        /// while no presenter exists; later calls go through presenter.View.
        /// </summary>
        public static void ShowChangeSessionView(CategoryType categoryType, string headerText, Action<CategoryType, Category> categorySelectedCallback, ISmartPart previousView)
        {
            ChangeSessionPresenter presenter = RootWorkItem.Items.Get<ChangeSessionPresenter>(Constants.Presenters.ChangeSession);
            if (presenter == null)
            {
                // Inside the null branch, so GetOrCreate runs only on the first call; afterwards
                // the registered presenter's own view is what gets shown.
                ChangeSessionView smartPart = RootWorkItem.SmartParts.GetOrCreate<ChangeSessionView>(Constants.SmartParts.ChangeSession);
                presenter = new ChangeSessionPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ChangeSession);
            }

            // Both values are written on every call, so the null callback sent by the first
            // overload clears a callback left there by an earlier call.
            presenter.CategoryType = categoryType;
            presenter.CategorySelectedCallback = categorySelectedCallback;
            // Assign Header Text
            presenter.View.HeaderText = headerText;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the failed-calibrations screen with the datapoints still pending and the action to
        /// run on retry; both replace those from any earlier showing.
        /// </summary>
        public static void ShowCalibrationsFailedView(IEnumerable<Datapoint> pendingUpdates, Action onRetry)
        {
            CalibrationsFailedView smartPart = RootWorkItem.SmartParts.GetOrCreate<CalibrationsFailedView>(Constants.SmartParts.CalibrationsFailed);

            CalibrationsFailedPresenter presenter = RootWorkItem.Items.Get<CalibrationsFailedPresenter>(Constants.Presenters.CalibrationsFailed);
            if (presenter == null)
            {
                presenter = new CalibrationsFailedPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.CalibrationsFailed);
            }

            // The enumerable reference is stored as given, with no copy made here, so a lazy
            // sequence is evaluated only when the presenter enumerates it.
            presenter.PendingUpdates = pendingUpdates;
            presenter.OnRetry = onRetry;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the calibrations screen through the usual create-once sequence.
        /// </summary>
        public static void ShowCalibrationsView()
        {
            CalibrationsView smartPart = RootWorkItem.SmartParts.GetOrCreate<CalibrationsView>(Constants.SmartParts.Calibrations);

            CalibrationsPresenter presenter = RootWorkItem.Items.Get<CalibrationsPresenter>(Constants.Presenters.Calibrations);
            if (presenter == null)
            {
                presenter = new CalibrationsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Calibrations);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens adapter settings for the wired interface. The view and presenter types are shared
        /// with ShowConfigureWirelessAdapterView, but here they are kept under the
        /// ConfigureEthernetAdapter keys, so the two screens hold separate registered instances.
        /// </summary>
        public static void ShowConfigureAdapterView(INetworkInterface networkInterface)
        {
            ConfigureAdapterView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConfigureAdapterView>(Constants.SmartParts.ConfigureEthernetAdapter);

            ConfigureAdapterPresenter presenter = RootWorkItem.Items.Get<ConfigureAdapterPresenter>(Constants.Presenters.ConfigureEthernetAdapter);
            if (presenter == null)
            {
                presenter = new ConfigureAdapterPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ConfigureEthernetAdapter);
            }

            // The interface is written on every call, so passing a different adapter later
            // retargets the same registered presenter.
            presenter.NetworkAdapter = networkInterface;

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // This method works on the fetched view directly instead of presenter.View; the back
            // link and the Show call both target that view.
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens the proxy settings screen, setting the back link and showing through the fetched
        /// view rather than presenter.View.
        /// </summary>
        public static void ShowConfigureProxyView()
        {
            ConfigureProxyView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConfigureProxyView>(Constants.SmartParts.ConfigureProxy);

            ConfigureProxyPresenter presenter = RootWorkItem.Items.Get<ConfigureProxyPresenter>(Constants.Presenters.ConfigureProxy);
            if (presenter == null)
            {
                presenter = new ConfigureProxyPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ConfigureProxy);
            }

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens the configuration screen through the usual sequence.
        /// </summary>
        public static void ShowConfigureView()
        {
            ConfigureView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConfigureView>(Constants.SmartParts.Configure);

            ConfigurePresenter presenter = RootWorkItem.Items.Get<ConfigurePresenter>(Constants.Presenters.Configure);
            if (presenter == null)
            {
                presenter = new ConfigurePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Configure);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Wireless twin of ShowConfigureAdapterView. It uses the same view and presenter types
        /// under the ConfigureWirelessAdapter keys, so wired and wireless settings never share a
        /// presenter instance.
        /// </summary>
        public static void ShowConfigureWirelessAdapterView(INetworkInterface networkInterface)
        {
            ConfigureAdapterView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConfigureAdapterView>(Constants.SmartParts.ConfigureWirelessAdapter);

            ConfigureAdapterPresenter presenter = RootWorkItem.Items.Get<ConfigureAdapterPresenter>(Constants.Presenters.ConfigureWirelessAdapter);
            if (presenter == null)
            {
                presenter = new ConfigureAdapterPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ConfigureWirelessAdapter);
            }

            // As in the wired variant, the interface passed now replaces any adapter set on this
            // presenter before.
            presenter.NetworkAdapter = networkInterface;

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens the connections screen through the usual create-once sequence.
        /// </summary>
        public static void ShowConnectionsView()
        {
            ConnectionsView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConnectionsView>(Constants.SmartParts.Connections);

            ConnectionsPresenter presenter = RootWorkItem.Items.Get<ConnectionsPresenter>(Constants.Presenters.Connections);
            if (presenter == null)
            {
                presenter = new ConnectionsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Connections);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the screen for joining a wireless network, handing the settings to the presenter
        /// before the view is shown through the fetched view.
        /// </summary>
        public static void ShowConnectWirelessView(WirelessSettings wirelessSettings)
        {
            ConnectWirelessNetworkView smartPart = RootWorkItem.SmartParts.GetOrCreate<ConnectWirelessNetworkView>(Constants.SmartParts.ConnectWireless);

            ConnectWirelessNetworkPresenter presenter = RootWorkItem.Items.Get<ConnectWirelessNetworkPresenter>(Constants.Presenters.ConnectWireless);
            if (presenter == null)
            {
                presenter = new ConnectWirelessNetworkPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ConnectWireless);
            }

            // Replaces settings from an earlier call; a null argument is stored as it is.
            presenter.WirelessSettings = wirelessSettings;

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens the combined date and time screen through the usual sequence.
        /// </summary>
        public static void ShowDateTimeView()
        {
            DateTimeView smartPart = RootWorkItem.SmartParts.GetOrCreate<DateTimeView>(Constants.SmartParts.DateTime);

            DateTimePresenter presenter = RootWorkItem.Items.Get<DateTimePresenter>(Constants.Presenters.DateTime);
            if (presenter == null)
            {
                presenter = new DateTimePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.DateTime);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the date screen through the usual sequence.
        /// </summary>
        public static void ShowDateView()
        {
            DateView smartPart = RootWorkItem.SmartParts.GetOrCreate<DateView>(Constants.SmartParts.Date);

            DatePresenter presenter = RootWorkItem.Items.Get<DatePresenter>(Constants.Presenters.Date);
            if (presenter == null)
            {
                presenter = new DatePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Date);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the device nickname screen and stores the string callback on the presenter,
        /// replacing the one given on any earlier call.
        /// </summary>
        public static void ShowDeviceNicknameView(Action<string> onDeviceNicknameEntered)
        {
            DeviceNicknameView smartPart = RootWorkItem.SmartParts.GetOrCreate<DeviceNicknameView>(Constants.SmartParts.DeviceNickname);

            DeviceNicknamePresenter presenter = RootWorkItem.Items.Get<DeviceNicknamePresenter>(Constants.Presenters.DeviceNickname);
            if (presenter == null)
            {
                presenter = new DeviceNicknamePresenter(smartPart);                
                RootWorkItem.Items.Add(presenter, Constants.Presenters.DeviceNickname);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // Stored after the back link but before Show, so the callback is in place by the time
            // the screen appears.
            presenter.OnDeviceNicknameEntered = onDeviceNicknameEntered;

            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Shows details for a snapshot fault. Both FaultDetails overloads look up the same view
        /// and presenter keys, so they share one presenter instance.
        /// </summary>
        public static void ShowFaultDetailsView(SnapshotFault snapshotFault)
        {
            FaultDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<FaultDetailsView>(Constants.SmartParts.FaultDetails);

            FaultDetailsPresenter presenter = RootWorkItem.Items.Get<FaultDetailsPresenter>(Constants.Presenters.FaultDetails);
            if (presenter == null)
            {
                presenter = new FaultDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.FaultDetails);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // Only SnapshotFault is assigned here; the other overload assigns FaultCode and
            // OnRemoveFaultCode instead.
            presenter.SnapshotFault = snapshotFault;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Shows details for a fault code together with a removal callback, on the presenter shared
        /// with the snapshot overload.
        /// </summary>
        public static void ShowFaultDetailsView(FaultCode fault, Action<FaultCode> onRemoveFaultCode)
        {
            FaultDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<FaultDetailsView>(Constants.SmartParts.FaultDetails);

            FaultDetailsPresenter presenter = RootWorkItem.Items.Get<FaultDetailsPresenter>(Constants.Presenters.FaultDetails);
            if (presenter == null)
            {
                presenter = new FaultDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.FaultDetails);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            presenter.FaultCode = fault;
            // The callback is written with the fault, so a later call with a different fault also
            // brings its own callback.
            presenter.OnRemoveFaultCode = onRemoveFaultCode;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the faults screen with no module and no filter choice. Passing null for both
        /// leaves the active-faults flag as it was and clears the selected module.
        /// </summary>
        public static void ShowFaultsView()
        {
            ShowFaultsView(null, null);
        }

        public static void ShowFaultsView(ModuleItem selectedModuleItem, bool? showActiveFaults)
        {
            FaultsView smartPart = RootWorkItem.SmartParts.GetOrCreate<FaultsView>(Constants.SmartParts.Faults);

            FaultsPresenter presenter = RootWorkItem.Items.Get<FaultsPresenter>(Constants.Presenters.Faults);
            if (presenter == null)
            {
                presenter = new FaultsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Faults);
            }

            // A null bool? means "keep the current setting". For example, ShowFaultsView(item,
            // true) sets the flag, and a later ShowFaultsView() leaves it true.
            if (showActiveFaults != null)
            {
                presenter.ShowActiveFaults = showActiveFaults.Value;
            }  

            // Unlike the flag, the module is assigned unconditionally, so null clears any module
            // chosen on an earlier call.
            presenter.SelectedModuleItem = selectedModuleItem;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens details for one file with its preview image and vehicle id, plus callbacks for
        /// copy, delete and print; all six replace the values from any earlier showing.
        /// </summary>
        public static void ShowFileDetailsView(FileInfo fileInfo, System.Drawing.Image previewImage, string vehicleId, Action<FileInfo> onCopy, Action<FileInfo> onDelete, Action<FileInfo> onPrint)
        {
            FileDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<FileDetailsView>(Constants.SmartParts.FileDetails);

            FileDetailsPresenter presenter = RootWorkItem.Items.Get<FileDetailsPresenter>(Constants.Presenters.FileDetails);
            if (presenter == null)
            {
                presenter = new FileDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.FileDetails);
            }

            // Display the page
            presenter.FileInfo = fileInfo;
            presenter.PreviewImage = previewImage;
            presenter.VehicleId = vehicleId;

            presenter.OnCopy = onCopy;
            presenter.OnDelete = onDelete;
            presenter.OnPrint = onPrint;

            // Here the back link is set after the file data, which still places it before Show,
            // and that is the order that matters.
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the forgot-password screen and hands the username to the presenter before showing
        /// it.
        /// </summary>
        public static void ShowForgotPasswordView(string username)
        {
            ForgotPasswordView smartPart = RootWorkItem.SmartParts.GetOrCreate<ForgotPasswordView>(Constants.SmartParts.ForgotPassword);

            ForgotPasswordPresenter presenter = RootWorkItem.Items.Get<ForgotPasswordPresenter>(Constants.Presenters.ForgotPassword);
            if (presenter == null)
            {
                presenter = new ForgotPasswordPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ForgotPassword);
            }
            // Written on every call, so a null username replaces one given earlier.
            presenter.Username = username;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the freeze frame screen for one fault code and its captured datapoints.
        /// </summary>
        public static void ShowFreezeFrameView(FaultCode faultCode, IEnumerable<Datapoint> freezeFrameDatapoints)
        {
            FreezeFrameView smartPart = RootWorkItem.SmartParts.GetOrCreate<FreezeFrameView>(Constants.SmartParts.FreezeFrame);

            FreezeFramePresenter presenter = RootWorkItem.Items.Get<FreezeFramePresenter>(Constants.Presenters.FreezeFrame);
            if (presenter == null)
            {
                presenter = new FreezeFramePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.FreezeFrame);
            }

            presenter.FaultCode = faultCode;
            // The datapoint sequence is stored as given; no copy is made here.
            presenter.FreezeFrameDatapoints = freezeFrameDatapoints;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the graph screen for the given category, which replaces the category from any
        /// earlier call.
        /// </summary>
        public static void ShowGraphDataView(Category category)
        {
            GraphDataView smartPart = RootWorkItem.SmartParts.GetOrCreate<GraphDataView>(Constants.SmartParts.GraphData);
            
            GraphDataPresenter presenter = RootWorkItem.Items.Get<GraphDataPresenter>(Constants.Presenters.GraphData);
            if (presenter == null)
            {
                presenter = new GraphDataPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.GraphData);
            }

            presenter.Category = category;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the hardware product key screen and stores the string callback on the presenter
        /// before showing it.
        /// </summary>
        public static void ShowHardwareProductKeyView(Action<string> onProductKeyApplied)
        {
            HardwareProductKeyView smartPart = RootWorkItem.SmartParts.GetOrCreate<HardwareProductKeyView>(Constants.SmartParts.HardwareProductKey);

            HardwareProductKeyPresenter presenter = RootWorkItem.Items.Get<HardwareProductKeyPresenter>(Constants.Presenters.HardwareProductKey);
            if(presenter == null)
            {
                presenter = new HardwareProductKeyPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.HardwareProductKey);
            }

            // Replaces any callback left on the shared presenter by an earlier call.
            presenter.OnProductKeyApplied = onProductKeyApplied;

            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens Home as the root of the back chain.
        /// </summary>
        public static void ShowHomeView()
        {
            HomeView smartPart = RootWorkItem.SmartParts.GetOrCreate<HomeView>(Constants.SmartParts.Home);

            HomePresenter presenter = RootWorkItem.Items.Get<HomePresenter>(Constants.Presenters.Home);
            if(presenter == null)
            {
                presenter = new HomePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Home);
            }

            // Clearing PreviousView makes Home the end of Back navigation: ShowPreviousView does
            // nothing while Home is active, because it requires a non-null PreviousView.
            presenter.View.PreviousView = null;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the install-applications screen through the usual sequence.
        /// </summary>
        public static void ShowInstallApplicationsView()
        {
            InstallApplicationsView smartPart = RootWorkItem.SmartParts.GetOrCreate<InstallApplicationsView>(Constants.SmartParts.InstallApplications);

            InstallApplicationsPresenter presenter = RootWorkItem.Items.Get<InstallApplicationsPresenter>(Constants.Presenters.InstallApplications);
            if (presenter == null)
            {
                presenter = new InstallApplicationsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.InstallApplications);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the language screen through the usual sequence.
        /// </summary>
        public static void ShowLanguageView()
        {
            LanguageView smartPart = RootWorkItem.SmartParts.GetOrCreate<LanguageView>(Constants.SmartParts.Language);

            LanguagePresenter presenter = RootWorkItem.Items.Get<LanguagePresenter>(Constants.Presenters.Language);
            if (presenter == null)
            {
                presenter = new LanguagePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Language);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the live data screen through the usual sequence.
        /// </summary>
        public static void ShowLiveDataView()
        {
            LiveDataView smartPart = RootWorkItem.SmartParts.GetOrCreate<LiveDataView>(Constants.SmartParts.LiveData);

            LiveDataPresenter presenter = RootWorkItem.Items.Get<LiveDataPresenter>(Constants.Presenters.LiveData);
            if (presenter == null)
            {
                presenter = new LiveDataPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.LiveData);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens details for one datapoint, replacing the datapoint held by the shared presenter.
        /// </summary>
        public static void ShowLiveDataDetailsView(Datapoint datapoint)
        {
            LiveDataDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<LiveDataDetailsView>(Constants.SmartParts.LiveDataDetails);

            LiveDataDetailsPresenter presenter = RootWorkItem.Items.Get<LiveDataDetailsPresenter>(Constants.Presenters.LiveDataDetails);
            if (presenter == null)
            {
                presenter = new LiveDataDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.LiveDataDetails);
            }

            presenter.Datapoint = datapoint;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the login screen and stores the callback that takes SO_UserDetails on the
        /// presenter, replacing one set by an earlier call.
        /// </summary>
        public static void ShowLoginView(Action<SO_UserDetails> onUserAuthenticated)
        {
            LoginView smartPart = RootWorkItem.SmartParts.GetOrCreate<LoginView>(Constants.SmartParts.Login);

            LoginPresenter presenter = RootWorkItem.Items.Get<LoginPresenter>(Constants.Presenters.Login);
            if (presenter == null)
            {
                presenter = new LoginPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Login);
            }

            presenter.OnUserAuthenticated = onUserAuthenticated;

            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the manage-applications screen through the usual sequence.
        /// </summary>
        public static void ShowManageApplicationsView()
        {
            ManageApplicationsView smartPart = RootWorkItem.SmartParts.GetOrCreate<ManageApplicationsView>(Constants.SmartParts.ManageApplications);

            ManageApplicationsPresenter presenter = RootWorkItem.Items.Get<ManageApplicationsPresenter>(Constants.Presenters.ManageApplications);
            if (presenter == null)
            {
                presenter = new ManageApplicationsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ManageApplications);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the manage-files screen through the usual sequence.
        /// </summary>
        public static void ShowManageFilesView()
        {
            ManageFilesView smartPart = RootWorkItem.SmartParts.GetOrCreate<ManageFilesView>(Constants.SmartParts.ManageFiles);

            ManageFilesPresenter presenter = RootWorkItem.Items.Get<ManageFilesPresenter>(Constants.Presenters.ManageFiles);
            if (presenter == null)
            {
                presenter = new ManageFilesPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ManageFiles);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the MigrateToUrs screen through the usual sequence.
        /// </summary>
        public static void ShowMigrateToUrsView()
        {
            MigrateToUrsView smartPart = RootWorkItem.SmartParts.GetOrCreate<MigrateToUrsView>(Constants.SmartParts.MigrateToUrs);

            MigrateToUrsPresenter presenter = RootWorkItem.Items.Get<MigrateToUrsPresenter>(Constants.Presenters.MigrateToUrs);
            if (presenter == null)
            {
                presenter = new MigrateToUrsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.MigrateToUrs);
            }

            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the networks screen unless it is already showing. When it is the active part, the
        /// call changes nothing: no new back link and no second Show.
        /// </summary>
        public static void ShowNetworksView()
        {
            NetworkView smartPart = RootWorkItem.SmartParts.GetOrCreate<NetworkView>(Constants.SmartParts.Network);

            NetworkPresenter presenter = RootWorkItem.Items.Get<NetworkPresenter>(Constants.Presenters.Network);
            if (presenter == null)
            {
                presenter = new NetworkPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Network);
            }

            // Don't set the previous if we're already viewing the Network View
            if(smartPart != CommonWorkspaces.Body.ActiveSmartPart)
            {
                // Display the page
                presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
                // Without the guard, PreviousView would be set to this view itself, and
                // ShowPreviousView would keep reshowing the same screen instead of going back.
                CommonWorkspaces.Body.Show(presenter.View);
            }
        }
        
        /// <summary>
        /// Opens the add-printer screen. The USB flag goes on the view, the printer on the
        /// presenter, and the caller chooses where Back leads.
        /// </summary>
        public static void ShowAddPrinterView(bool isUsbPrinter, Printer existingPrinter, ISmartPart previousView)
        {
            AddPrinterView smartPart = RootWorkItem.SmartParts.GetOrCreate<AddPrinterView>(Constants.SmartParts.AddPrinter);

            AddPrinterPresenter presenter = RootWorkItem.Items.Get<AddPrinterPresenter>(Constants.Presenters.AddPrinter);
            if (presenter == null)
            {
                presenter = new AddPrinterPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.AddPrinter);
            }

            // A null existingPrinter is stored as it is, replacing any printer left from an
            // earlier call.
            presenter.ExistingPrinter = existingPrinter;
            presenter.View.IsUsbPrinter = isUsbPrinter;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the add-wireless-network screen, showing through the fetched view rather than
        /// presenter.View.
        /// </summary>
        public static void ShowAddWirelessNetworkView()
        {
            AddWirelessNetworkView smartPart = RootWorkItem.SmartParts.GetOrCreate<AddWirelessNetworkView>(Constants.SmartParts.AddWirelessNetwork);

            AddWirelessNetworkPresenter presenter = RootWorkItem.Items.Get<AddWirelessNetworkPresenter>(Constants.Presenters.AddWirelessNetwork);
            if (presenter == null)
            {
                presenter = new AddWirelessNetworkPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.AddWirelessNetwork);
            }

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens playback of a recording for a vehicle, handing both strings to the presenter
        /// before the view is shown.
        /// </summary>
        public static void ShowPlayDataView(string recordingPath, string vehicleId)
        {
            PlayDataView smartPart = RootWorkItem.SmartParts.GetOrCreate<PlayDataView>(Constants.SmartParts.PlayData);

            PlayDataPresenter presenter = RootWorkItem.Items.Get<PlayDataPresenter>(Constants.Presenters.PlayData);
            if (presenter == null)
            {
                presenter = new PlayDataPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.PlayData);
            }

            // The path argument is stored in the property named RecordingName; no conversion
            // happens here.
            presenter.RecordingName = recordingPath;
            presenter.VehicleId = vehicleId;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// The body's message screen, for a message that has no buttons: it is left with Back or Home.
        /// </summary>
        public static void ShowMessageView(string message, string caption, MessageViewButtons buttons, MessageViewType type, string statusMessage)
        {
            // The message screen is one registered view reused for each message, so its text,
            // buttons and type must be set on every call.
            MessageView smartPart = RootWorkItem.SmartParts.GetOrCreate<MessageView>(Constants.SmartParts.Message);

            MessagePresenter presenter = RootWorkItem.Items.Get<MessagePresenter>(Constants.Presenters.Message);
            if (presenter == null)
            {
                // This presenter exposes its view through IMessageView, which every assignment
                // below and the Show call use.
                presenter = new MessagePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Message);
            }

            // The message replaces that of any earlier showing.
            presenter.IMessageView.Caption = caption;
            presenter.IMessageView.Message = message;
            // Buttons and type are written along with the text, so nothing from a previous
            // message's layout carries over.
            presenter.IMessageView.MessageButtons = buttons;
            presenter.IMessageView.MessageType = type;
            // Written even when null, so a missing status replaces any status from the previous
            // message.
            presenter.IMessageView.StatusMessage = statusMessage;

            // Display the page
            presenter.IMessageView.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.IMessageView);
        }

        /// <summary>
        /// Goes back one step by showing the PreviousView recorded on the active part. It does
        /// nothing when the active part is not an IPocketView or has no previous view, as with
        /// Home.
        /// </summary>
        public static void ShowPreviousView()
        {
            IPocketView view = CommonWorkspaces.Body.ActiveSmartPart as IPocketView;

            if (view != null && view.PreviousView != null) 
            {
                // The target's own PreviousView is left unchanged, so repeated calls walk back
                // along the chain. For example, with Home, then Configure, then Language: the
                // first call shows Configure, the second Home, and the third does nothing. Since
                // each view holds one link, reopening a screen overwrites where Back leads from
                // it.
                CommonWorkspaces.Body.Show(view.PreviousView);
            }
        }

        /// <summary>
        /// Opens the printers screen through the usual sequence.
        /// </summary>
        public static void ShowPrintersView()
        {
            PrintersView smartPart = RootWorkItem.SmartParts.GetOrCreate<PrintersView>(Constants.SmartParts.Printers);

            PrintersPresenter presenter = RootWorkItem.Items.Get<PrintersPresenter>(Constants.Presenters.Printers);
            if (presenter == null)
            {
                presenter = new PrintersPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Printers);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the print-or-save choice and stores the bool callback as the presenter's
        /// OnContinue.
        /// </summary>
        public static void ShowPrintOrSaveView(Action<bool> onPrintOrSaveSelected)
        {
            PrintOrSaveView smartPart = RootWorkItem.SmartParts.GetOrCreate<PrintOrSaveView>(Constants.SmartParts.PrintOrSave);

            PrintOrSavePresenter presenter = RootWorkItem.Items.Get<PrintOrSavePresenter>(Constants.Presenters.PrintOrSave);
            if (presenter == null)
            {
                presenter = new PrintOrSavePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.PrintOrSave);
            }

            // Replaces any callback from an earlier call, so only the latest caller's action is
            // held.
            presenter.OnContinue = onPrintOrSaveSelected;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the product key screen through the usual sequence.
        /// </summary>
        public static void ShowProductKeyView()
        {
            ProductKeyView smartPart = RootWorkItem.SmartParts.GetOrCreate<ProductKeyView>(Constants.SmartParts.ProductKey);

            ProductKeyPresenter presenter = RootWorkItem.Items.Get<ProductKeyPresenter>(Constants.Presenters.ProductKey);
            if (presenter == null)
            {
                presenter = new ProductKeyPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ProductKey);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }
        
        /// <summary>
        /// Opens the record-data screen with a back link chosen by the caller rather than taken
        /// from the active part.
        /// </summary>
        public static void ShowRecordDataView(ISmartPart previousView)
        {
            RecordDataView smartPart = RootWorkItem.SmartParts.GetOrCreate<RecordDataView>(Constants.SmartParts.RecordData);

            RecordDataPresenter presenter = RootWorkItem.Items.Get<RecordDataPresenter>(Constants.Presenters.RecordData);
            if (presenter == null)
            {
                presenter = new RecordDataPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.RecordData);
            }

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }
        
        /// <summary>
        /// Opens details for one recording file and vehicle, with copy and delete callbacks; no
        /// print callback is taken here, unlike the file details screen.
        /// </summary>
        public static void ShowRecordingFileDetailsView(string recordingPath, string vehicleId, Action<FileInfo> onCopy, Action<FileInfo> onDelete)
        {
            RecordingFileDetailsView smartPart = RootWorkItem.SmartParts.GetOrCreate<RecordingFileDetailsView>(Constants.SmartParts.RecordingFileDetails);

            RecordingFileDetailsPresenter presenter = RootWorkItem.Items.Get<RecordingFileDetailsPresenter>(Constants.Presenters.RecordingFileDetails);
            if (presenter == null)
            {
                presenter = new RecordingFileDetailsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.RecordingFileDetails);
            }

            // The path argument is stored in the property named RecordingFile, unchanged.
            presenter.RecordingFile = recordingPath;
            presenter.VehicleId = vehicleId;
            presenter.OnCopy = onCopy;
            presenter.OnDelete = onDelete;

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the recording-saved screen with a caller-chosen back link.
        /// </summary>
        public static void ShowRecordingSavedView(ISmartPart previousView)
        {
            RecordingSavedView smartPart = RootWorkItem.SmartParts.GetOrCreate<RecordingSavedView>(Constants.SmartParts.RecordingSaved);

            RecordingSavedPresenter presenter = RootWorkItem.Items.Get<RecordingSavedPresenter>(Constants.Presenters.RecordingSaved);
            if (presenter == null)
            {
                presenter = new RecordingSavedPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.RecordingSaved);
            }

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the remote access screen, reaching its view through the presenter's
        /// IRemoteAccessView property for both the back link and Show.
        /// </summary>
        public static void ShowRemoteAccessView()
        {
            RemoteAccessView smartPart = RootWorkItem.SmartParts.GetOrCreate<RemoteAccessView>(Constants.SmartParts.RemoteAccess);

            RemoteAccessPresenter presenter = RootWorkItem.Items.Get<RemoteAccessPresenter>(Constants.Presenters.RemoteAccess);
            if (presenter == null)
            {
                presenter = new RemoteAccessPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.RemoteAccess);
            }

            // Display the page
            presenter.IRemoteAccessView.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.IRemoteAccessView);
        }

        /// <summary>
        /// Opens the report options screen preloaded from defaultSelections and stores
        /// onSelectionsMade as the presenter's OnContinue.
        /// </summary>
        public static void ShowSaveReportView(ReportSelections defaultSelections, Action<ReportSelections> onSelectionsMade, ISmartPart previousView)
        {
            SaveReportView smartPart = RootWorkItem.SmartParts.GetOrCreate<SaveReportView>(Constants.SmartParts.SaveReport);

            SaveReportPresenter presenter = RootWorkItem.Items.Get<SaveReportPresenter>(Constants.Presenters.SaveReport);
            if (presenter == null)
            {
                presenter = new SaveReportPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SaveReport);
            }

            // Five fields are copied one by one into presenter properties with different names,
            // Specifications into Specs and TripData into Trip; the presenter is not handed the
            // selections object itself here.
            presenter.Faults = defaultSelections.Faults;
            presenter.LiveData = defaultSelections.LiveData;
            presenter.Parameters = defaultSelections.Parameters;
            presenter.Specs = defaultSelections.Specifications;
            presenter.Trip = defaultSelections.TripData;
            presenter.OnContinue = onSelectionsMade;                        

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the scan menu through the usual sequence.
        /// </summary>
        public static void ShowScanMenuView()
        {
            ScanMenuView smartPart = RootWorkItem.SmartParts.GetOrCreate<ScanMenuView>(Constants.SmartParts.ScanMenu);

            ScanMenuPresenter presenter = RootWorkItem.Items.Get<ScanMenuPresenter>(Constants.Presenters.ScanMenu);
            if (presenter == null)
            {
                presenter = new ScanMenuPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ScanMenu);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the scan screen, getting its presenter from GetScanPresenter, which holds the
        /// create-once logic.
        /// </summary>
        public static void ShowScanView()
        {
            ScanPresenter presenter = GetScanPresenter();

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            // Show and the back link come only from this method; GetScanPresenter itself displays
            // nothing.
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Returns the registered scan presenter, building and registering it around the scan view
        /// on first use. Being internal, it also lets other code in this assembly reach the
        /// presenter without showing the screen.
        /// </summary>
        internal static ScanPresenter GetScanPresenter()
        {
            ScanPresenter presenter = RootWorkItem.Items.Get<ScanPresenter>(Constants.Presenters.Scan);
            if (presenter == null)
            {
                // As in ShowChangeSessionView, the view is fetched only when the presenter is
                // missing.
                ScanView smartPart = RootWorkItem.SmartParts.GetOrCreate<ScanView>(Constants.SmartParts.Scan);
                presenter = new ScanPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Scan);
            }

            return presenter;
        }

        /// <summary>
        /// Opens the screen brightness screen through the usual sequence.
        /// </summary>
        public static void ShowScreenBrightnessView()
        {
            ScreenBrightnessView smartPart = RootWorkItem.SmartParts.GetOrCreate<ScreenBrightnessView>(Constants.SmartParts.ScreenBrightness);

            ScreenBrightnessPresenter presenter = RootWorkItem.Items.Get<ScreenBrightnessPresenter>(Constants.Presenters.ScreenBrightness);
            if (presenter == null)
            {
                presenter = new ScreenBrightnessPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.ScreenBrightness);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the default printer selection with a caller-chosen back link.
        /// </summary>
        public static void ShowSelectDefaultPrinterView(ISmartPart previousView)
        {
            SelectDefaultPrinterView smartPart = RootWorkItem.SmartParts.GetOrCreate<SelectDefaultPrinterView>(Constants.SmartParts.SelectDefaultPrinter);

            SelectDefaultPrinterPresenter presenter = RootWorkItem.Items.Get<SelectDefaultPrinterPresenter>(Constants.Presenters.SelectDefaultPrinter);
            if (presenter == null)
            {
                presenter = new SelectDefaultPrinterPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SelectDefaultPrinter);
            }

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the drive selection screen, storing the callback that takes two strings and using
        /// the caller's back link.
        /// </summary>
        public static void ShowSelectDriveView(Action<string, string> onDestinationSelected, ISmartPart previousView)
        {
            SelectDriveView smartPart = RootWorkItem.SmartParts.GetOrCreate<SelectDriveView>(Constants.SmartParts.SelectDrive);

            SelectDrivePresenter presenter = RootWorkItem.Items.Get<SelectDrivePresenter>(Constants.Presenters.SelectDrive);
            if (presenter == null)
            {
                presenter = new SelectDrivePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SelectDrive);
            }

            presenter.OnDestinationSelected = onDestinationSelected;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Overload that records the active part as the way back before delegating.
        /// </summary>
        public static void ShowSelectPrinterView(Action<Printer, int> onPrinterSelected)
        {
            ShowSelectPrinterView(onPrinterSelected, CommonWorkspaces.Body.ActiveSmartPart);
        }

        /// <summary>
        /// Opens the printer selection screen; the callback that takes the Printer and an int is
        /// stored as OnContinue.
        /// </summary>
        public static void ShowSelectPrinterView(Action<Printer, int> onPrinterSelected, ISmartPart previousView)
        {
            SelectPrinterView smartPart = RootWorkItem.SmartParts.GetOrCreate<SelectPrinterView>(Constants.SmartParts.SelectPrinter);

            SelectPrinterPresenter presenter = RootWorkItem.Items.Get<SelectPrinterPresenter>(Constants.Presenters.SelectPrinter);
            if (presenter == null)
            {
                presenter = new SelectPrinterPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SelectPrinter);
            }

            presenter.OnContinue = onPrinterSelected;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the software update screen unless it is already showing; in that case the call
        /// changes nothing.
        /// </summary>
        public static void ShowSoftwareUpdateView()
        {
            SoftwareUpdateView smartPart = RootWorkItem.SmartParts.GetOrCreate<SoftwareUpdateView>(Constants.SmartParts.SoftwareUpdate);

            SoftwareUpdatePresenter presenter = RootWorkItem.Items.Get<SoftwareUpdatePresenter>(Constants.Presenters.SoftwareUpdate);
            if (presenter == null)
            {
                presenter = new SoftwareUpdatePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SoftwareUpdate);
            }

            // Don't set the previous if we're already viewing the Software Update View
            if(smartPart != CommonWorkspaces.Body.ActiveSmartPart)
            {
                // Display the page
                presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
                // The guard keeps PreviousView from pointing at this same view, which would make
                // Back reshow the update screen.
                CommonWorkspaces.Body.Show(presenter.View);
            }          
        }
        
        /// <summary>
        /// Opens the specs and trip screen through the presenter's ISpecsTripView property.
        /// </summary>
        public static void ShowSpecsTripView()
        {
            SpecsTripView smartPart = RootWorkItem.SmartParts.GetOrCreate<SpecsTripView>(Constants.SmartParts.SpecsTrip);

            SpecsTripPresenter presenter = RootWorkItem.Items.Get<SpecsTripPresenter>(Constants.Presenters.SpecsTrip);
            if (presenter == null)
            {
                presenter = new SpecsTripPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.SpecsTrip);
            }

            // Display the page
            presenter.ISpecsTripView.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.ISpecsTripView);
        }
        
        /// <summary>
        /// Overload that uses the active part as the back link.
        /// </summary>
        public static void ShowStartRecordingView()
        {
            ShowStartRecordingView(CommonWorkspaces.Body.ActiveSmartPart);
        }

        /// <summary>
        /// Opens the start-recording screen with a caller-chosen back link.
        /// </summary>
        public static void ShowStartRecordingView(ISmartPart previousView)
        {
            StartRecordingView smartPart = RootWorkItem.SmartParts.GetOrCreate<StartRecordingView>(Constants.SmartParts.StartRecording);

            StartRecordingPresenter presenter = RootWorkItem.Items.Get<StartRecordingPresenter>(Constants.Presenters.StartRecording);
            if (presenter == null)
            {
                presenter = new StartRecordingPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.StartRecording);
            }

            // Reset to false here, so a true left on the shared presenter by the bool overload
            // does not carry over.
            presenter.AutoStartRecording = false;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Overload that sets only the auto-start flag before showing; it assigns no PreviousView,
        /// so the view keeps the back link recorded on its last showing.
        /// </summary>
        public static void ShowStartRecordingView(bool autoStartRecording)
        {
            StartRecordingView smartPart = RootWorkItem.SmartParts.GetOrCreate<StartRecordingView>(Constants.SmartParts.StartRecording);

            StartRecordingPresenter presenter = RootWorkItem.Items.Get<StartRecordingPresenter>(Constants.Presenters.StartRecording);
            if (presenter == null)
            {
                presenter = new StartRecordingPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.StartRecording);
            }

            // Written on every call through this overload, true or false.
            presenter.AutoStartRecording = autoStartRecording;

            // Display the page
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the tests screen through the usual sequence.
        /// </summary>
        public static void ShowTestsView()
        {
            TestsView smartPart = RootWorkItem.SmartParts.GetOrCreate<TestsView>(Constants.SmartParts.Tests);

            TestsPresenter presenter = RootWorkItem.Items.Get<TestsPresenter>(Constants.Presenters.Tests);
            if (presenter == null)
            {
                presenter = new TestsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Tests);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the time screen through the usual sequence.
        /// </summary>
        public static void ShowTimeView()
        {
            TimeView smartPart = RootWorkItem.SmartParts.GetOrCreate<TimeView>(Constants.SmartParts.Time);

            TimePresenter presenter = RootWorkItem.Items.Get<TimePresenter>(Constants.Presenters.Time);
            if (presenter == null)
            {
                presenter = new TimePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Time);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the time zone screen through the usual sequence.
        /// </summary>
        public static void ShowTimeZoneView()
        {
            TimeZoneView smartPart = RootWorkItem.SmartParts.GetOrCreate<TimeZoneView>(Constants.SmartParts.TimeZone);

            TimeZonePresenter presenter = RootWorkItem.Items.Get<TimeZonePresenter>(Constants.Presenters.TimeZone);
            if (presenter == null)
            {
                presenter = new TimeZonePresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.TimeZone);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the uninstall-applications screen through the usual sequence.
        /// </summary>
        public static void ShowUninstallApplicationsView()
        {
            UninstallApplicationsView smartPart = RootWorkItem.SmartParts.GetOrCreate<UninstallApplicationsView>(Constants.SmartParts.UninstallApplications);

            // The lookup and the Add below use the same presenter key, so the create-once check
            // works for this screen too.
            UninstallApplicationsPresenter presenter = RootWorkItem.Items.Get<UninstallApplicationsPresenter>(Constants.Presenters.UnuninstallApplications);
            if (presenter == null)
            {
                presenter = new UninstallApplicationsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.UnuninstallApplications);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the units screen through the usual sequence.
        /// </summary>
        public static void ShowUnitsView()
        {
            UnitsView smartPart = RootWorkItem.SmartParts.GetOrCreate<UnitsView>(Constants.SmartParts.Units);

            UnitsPresenter presenter = RootWorkItem.Items.Get<UnitsPresenter>(Constants.Presenters.Units);
            if (presenter == null)
            {
                presenter = new UnitsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.Units);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the vehicle id screen with a caller-chosen back link, storing the text for the
        /// continue step and the string callback on the presenter.
        /// </summary>
        public static void ShowVehicleIdView(Action<string> onContinue, string continueText, ISmartPart previousView)
        {
            VehicleIdView smartPart = RootWorkItem.SmartParts.GetOrCreate<VehicleIdView>(Constants.SmartParts.VehicleId);
            
            VehicleIdPresenter presenter = RootWorkItem.Items.Get<VehicleIdPresenter>(Constants.Presenters.VehicleId);
            if (presenter == null)
            {
                presenter = new VehicleIdPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.VehicleId);
            }

            // Both values replace those from an earlier call, so the text and the callback always
            // come from the same caller.
            presenter.ContinueText = continueText;
            presenter.OnContinue = onContinue;

            // Display the page
            presenter.View.PreviousView = previousView;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the vehicle summary screen through the usual sequence.
        /// </summary>
        public static void ShowVehicleSummaryView()
        {
            VehicleSummaryView smartPart = RootWorkItem.SmartParts.GetOrCreate<VehicleSummaryView>(Constants.SmartParts.VehicleSummary);

            VehicleSummaryPresenter presenter = RootWorkItem.Items.Get<VehicleSummaryPresenter>(Constants.Presenters.VehicleSummary);
            if (presenter == null)
            {
                presenter = new VehicleSummaryPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.VehicleSummary);
            }

            // Display the page
            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Opens the wireless networks list, showing through the fetched view rather than
        /// presenter.View.
        /// </summary>
        public static void ShowWirelessNetworksView()
        {
            WirelessNetworksView smartPart = RootWorkItem.SmartParts.GetOrCreate<WirelessNetworksView>(Constants.SmartParts.WirelessNetworks);

            WirelessNetworksPresenter presenter = RootWorkItem.Items.Get<WirelessNetworksPresenter>(Constants.Presenters.WirelessNetworks);
            if (presenter == null)
            {
                presenter = new WirelessNetworksPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.WirelessNetworks);
            }

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Opens the wireless options screen, showing through the fetched view.
        /// </summary>
        public static void ShowWirelessOptionsView()
        {
            WirelessOptionsView smartPart = RootWorkItem.SmartParts.GetOrCreate<WirelessOptionsView>(Constants.SmartParts.WirelessOptions);

            WirelessOptionsPresenter presenter = RootWorkItem.Items.Get<WirelessOptionsPresenter>(Constants.Presenters.WirelessOptions);
            if (presenter == null)
            {
                presenter = new WirelessOptionsPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.WirelessOptions);
            }

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }

        /// <summary>
        /// Shows an HTML message with a header and a callback. No presenter is involved: the view
        /// is fetched and its properties are set directly.
        /// </summary>
        public static void ShowSafetyMessageView(string html, string header, Action callback)
        {
            SafetyMessageView smartPart = RootWorkItem.SmartParts.GetOrCreate<SafetyMessageView>(Constants.SmartParts.SafetyMessageView);

            // These three replace the values from any earlier safety message, because the same
            // registered view is reused.
            smartPart.Html = html;
            smartPart.Caption = header;
            smartPart.Callback = callback;

            // Display the page
            smartPart.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(smartPart);
        }
        
        /// <summary>
        /// Opens the create-account screen and stores the callback that takes SO_UserDetails on the
        /// presenter before showing it.
        /// </summary>
        public static void ShowCreateAccountView(Action<SO_UserDetails> onAccountCreated)
        {
            CreateAccountView smartPart = RootWorkItem.SmartParts.GetOrCreate<CreateAccountView>(Constants.SmartParts.CreateAccount);

            CreateAccountPresenter presenter = RootWorkItem.Items.Get<CreateAccountPresenter>(Constants.Presenters.CreateAccount);
            if (presenter == null)
            {
                presenter = new CreateAccountPresenter(smartPart);
                RootWorkItem.Items.Add(presenter, Constants.Presenters.CreateAccount);
            }

            presenter.OnAccountCreated = onAccountCreated;

            presenter.View.PreviousView = CommonWorkspaces.Body.ActiveSmartPart;
            CommonWorkspaces.Body.Show(presenter.View);
        }

        /// <summary>
        /// Starts the activate-applications workflow. GetOrCreate registers it under its key on
        /// first use and returns that object afterwards, so Start runs on one shared instance.
        /// </summary>
        public static void StartActivateApplicationsWorkflow()
        {
            ActivateApplicationsWorkflow workflow = RootWorkItem.Items.GetOrCreate<ActivateApplicationsWorkflow>(Constants.Workflows.ActivateApplications);

            workflow.Start();
        }

        public static void StartPrintSaveReportWorkflow(ReportSelections defaultReportSelections, Func<IPrintController, IReport> onGetReport)
        {
            // Start and ExitPrintSaveReportWorkflow both look the workflow up under
            // Constants.Workflows.PrintSaveReport, so they act on the same instance.
            PrintSaveReportWorkflow workflow = RootWorkItem.Items.GetOrCreate<PrintSaveReportWorkflow>(Constants.Workflows.PrintSaveReport);
            // Assigned before Start so the defaults are in place when the workflow begins.
            workflow.DefaultReportSelections = defaultReportSelections;
            // onGetReport is passed through unchanged; it maps an IPrintController to the IReport.
            workflow.Start(onGetReport);
        }

        public static void ExitPrintSaveReportWorkflow()
        {
            // Uses GetOrCreate as well, so when no workflow has been registered yet a new one is
            // created and Exit is called on it.
            PrintSaveReportWorkflow workflow = RootWorkItem.Items.GetOrCreate<PrintSaveReportWorkflow>(Constants.Workflows.PrintSaveReport);
            workflow.Exit();
        }

        public static void StartRecordDataWorkflow()
        {
            // Starts the record-data workflow on its shared registered instance.
            RecordDataWorkflow workflow = RootWorkItem.Items.GetOrCreate<RecordDataWorkflow>(Constants.Workflows.RecordData);
            workflow.Start();
        }

        /// <summary>
        /// Overload with no completion action; it passes null.
        /// </summary>
        public static void StartRegisterDeviceWorkflow()
        {
            StartRegisterDeviceWorkflow(null);
        }

        public static void StartRegisterDeviceWorkflow(Action onDeviceRegistered)
        {
            // Start receives onDeviceRegistered, which is null when reached through the overload
            // above.
            RegisterDeviceWorkflow workflow = RootWorkItem.Items.GetOrCreate<RegisterDeviceWorkflow>(Constants.Workflows.RegisterDevice);
            workflow.Start(onDeviceRegistered);
        }

        public static void StartSaveGraphWorkflow()
        {
            // Starts the save-graph workflow on its shared registered instance.
            SaveGraphWorkflow workflow = RootWorkItem.Items.GetOrCreate<SaveGraphWorkflow>(Constants.Workflows.SaveGraph);
            workflow.Start();
        }
        #endregion
    }
}
