/*
 * Main window of the application: it creates the header, body and navigation workspaces and
 * publishes them through CommonWorkspaces so other code can show views in them. On load it reads
 * the owner, starts background services on a thread-pool thread, hooks XVDS client messages, and
 * registers the title bar, navigation bar and home presenters with the root work item.
 * OnStartupDone is deferred with BeginInvoke until after load; it subscribes to connection and
 * device-status events and shows the home view. Back, home and print keys, and the on-screen back
 * and home buttons, go first to the active body view and then to the keypad service, and either
 * may cancel the default action. XVDS messages and connection events arrive off the UI thread and
 * are marshalled with Invoke; dialog results are written back into the event args.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main
{
    public class MainForm : PocketForm
    {
        private System.ComponentModel.IContainer components;

        private OpenNETCF.IoC.UI.DeckWorkspace workspaceBody;
        private OpenNETCF.IoC.UI.Workspace workspaceHeader;
        private OpenNETCF.IoC.UI.Workspace workspaceNavigation;

        //services
        ConnectionService connectionService = RootWorkItem.Services.Get<ConnectionService>();
        /// <summary>
        /// These fields are resolved from the root work item when the form is constructed, so the
        /// services must be registered before then; keypadService is cast to the concrete
        /// KeypadService, so any other IKeypadService implementation throws InvalidCastException
        /// here.
        /// </summary>
        IDeviceStatusService deviceStatusService = RootWorkItem.Services.Get<IDeviceStatusService>();
        GuiExtensionService guiExtensionManager = RootWorkItem.Services.Get<GuiExtensionService>();
        KeypadService keypadService = (KeypadService)RootWorkItem.Services.Get<IKeypadService>();
        IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
        XvdsClient xvdsClient = RootWorkItem.Services.Get<XvdsClient>();

        //presenters
        HomePresenter homePresenter;
        TitleBarPresenter titleBarPresenter;
        NavigationBarPresenter navigationBarPresenter;
        /// <summary>
        /// Indicates whether to migrate to URS version of the device software, once the device status refreshes.
        /// </summary>
        bool migrateToUrsOneShot = false;

        /// <summary>
        /// Stays null until OnLoad reads it from the owner settings service; MigrationToUrsRequired
        /// checks it for null before reading FullName.
        /// </summary>
        Owner owner;

        /// <summary>
        /// The workspace fields only exist after InitializeComponent, so the CommonWorkspaces
        /// assignments must follow it.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            //set up references to various workspaces
            CommonWorkspaces.Header = workspaceHeader;
            CommonWorkspaces.Body = workspaceBody;
            CommonWorkspaces.Navigation = workspaceNavigation;
        }

        /// <summary>
        /// The XVDS client comes from the root work item, yet this form disposes it, so no code may
        /// use it after the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                xvdsClient.Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: bounds, docking and text for the three workspaces and the form
        /// come from the form's resources through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.workspaceBody = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.workspaceHeader = new OpenNETCF.IoC.UI.Workspace();
            this.workspaceNavigation = new OpenNETCF.IoC.UI.Workspace();
            this.SuspendLayout();
            // 
            // workspaceBody
            // 
            resources.ApplyResources(this.workspaceBody, "workspaceBody");
            this.workspaceBody.Name = "workspaceBody";
            this.workspaceBody.TabStop = false;
            // 
            // workspaceHeader
            // 
            resources.ApplyResources(this.workspaceHeader, "workspaceHeader");
            this.workspaceHeader.Name = "workspaceHeader";
            this.workspaceHeader.TabStop = false;
            // 
            // workspaceNavigation
            // 
            resources.ApplyResources(this.workspaceNavigation, "workspaceNavigation");
            this.workspaceNavigation.Name = "workspaceNavigation";
            this.workspaceNavigation.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.workspaceBody);
            this.Controls.Add(this.workspaceNavigation);
            this.Controls.Add(this.workspaceHeader);
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the modal dialog with userInput as its starting text and copies the edited text
        /// back through the ref parameter. The dialog's Result is returned as an int so XVDS
        /// handlers can store it in their event args directly. The using block disposes the dialog
        /// only after both values have been read.
        /// </summary>
        int ShowTextInputDialog(string message, MessageViewButtons buttons, char passwordChar, ref string userInput)
        {
            using (TextInputDialog textInputDialog = new TextInputDialog())
            {
                textInputDialog.Message = message;
                textInputDialog.Buttons = buttons;
                textInputDialog.PasswordChar = passwordChar;
                textInputDialog.UserInput = userInput;
                textInputDialog.ShowDialog();

                userInput = textInputDialog.UserInput;
                return (int) textInputDialog.Result;
            }
        }

        /// <summary>
        /// Runs when a device status refresh succeeds. Example: the device is unregistered, the
        /// owner has a full name, and no prompt was recorded today; MigrateToUrs is set and saved,
        /// true is returned, and every later refresh returns false at the first check. A registered
        /// device with the flag set has it cleared and saved, and false is returned.
        /// </summary>
        bool MigrationToUrsRequired()
        {
            //there is no need to loop through this method unnecessarily (this method is called when the device status refreshes)
            if (migrateToUrsOneShot)
            {
                return false;
            }

            //the MigrateToUrs dialog only displays once a day.
            if (Settings.MigrateToUrsDisplayedDateTime != DateTime.MinValue)
            {
                DateTime displayedDateTime = Settings.MigrateToUrsDisplayedDateTime;
                // Only calendar dates are compared, so a prompt recorded at 23:59 no longer blocks
                // a check made at 00:01 the next day.
                if (displayedDateTime.Date == DateTime.Now.Date)
                {
                    return false;
                }
            }

            // Set before any result is worked out, so a check that ends up returning false is
            // still never repeated while the form lives.
            migrateToUrsOneShot = true;

            //suggest to migrate the UEDT to URS in case the device is still registered for UEDT only and IQ Pro is used by the owner exclusively
            IDeviceStatusService deviceStatusService = RootWorkItem.Services.Get<IDeviceStatusService>();
            // Each change to the setting is saved at once, so it survives a restart even if the
            // prompt is never shown.
            if (!deviceStatusService.Registered && owner != null && !string.IsNullOrEmpty(owner.FullName))
            {
                Settings.MigrateToUrs = true;
                Settings.Save();
            }

            //in case the device has been migrated to URS, display the migration message again.
            if (deviceStatusService.Registered && Settings.MigrateToUrs)
            {
                //just once after the migration took place
                Settings.MigrateToUrs = false;
                Settings.Save();
            }

            // The flag may also have been set and saved in an earlier session, so true can come
            // from Settings alone, even when neither branch above ran.
            return Settings.MigrateToUrs;
        }

        /// <summary>
        /// When BackEnabled is false the press is ignored apart from the base call. The view sees
        /// the CancelEventArgs first and the keypad service second, and the body moves to
        /// view.PreviousView only if neither cancels and a previous view exists.
        /// </summary>
        protected override void OnBackKeyPressed()
        {
            if (keypadService.BackEnabled)
            {
                //hide keyboard when visible
                if (PocketKeyboard.Visible)
                {
                    PocketKeyboard.HideKeyboard();
                    // Returning here skips base.OnBackKeyPressed, so a press that hides the
                    // keyboard does nothing else.
                    return;
                }
                else
                {
                    IPocketView view = workspaceBody.ActiveSmartPart as IPocketView;
                    if (view != null)
                    {
                        CancelEventArgs e = new CancelEventArgs(false);
                        view.PerformBackKeyPressed(e);
                        if (!e.Cancel)
                        {
                            // The same args object is passed on, so the keypad service runs only
                            // when the view left Cancel false.
                            keypadService.PerformBackKeyPressed(e);
                            if (!e.Cancel && view.PreviousView != null)
                            {
                                workspaceBody.Show(view.PreviousView);
                            }
                        }
                    }
                }
            }
            base.OnBackKeyPressed();
        }

        /// <summary>
        /// Services are stopped before base.OnClosing raises the Closing event, so they are already
        /// stopped even if a Closing handler then cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            RootWorkItem.Services.Get<IDeviceStatusService>().Stop();
            RootWorkItem.Services.Get<ISignalStrengthService>().Stop();
            RootWorkItem.Services.Get<ISoftwareRegistrationService>().Stop();
            RootWorkItem.Services.Get<ISoftwareUpdateService>().Stop();
            RootWorkItem.Services.Get<ILocalManifestDiscoveryService>().Stop();
            RootWorkItem.Services.Get<IRemoteManifestDiscoveryService>().Stop();
            RootWorkItem.Services.Get<IStorageCardService>().Stop();

            base.OnClosing(e);
        }

        /// <summary>
        /// Unlike the back key, the keypad service is still asked when no IPocketView is active. A
        /// cancel from either one returns before base.OnHomeKeyPressed is called.
        /// </summary>
        protected override void OnHomeKeyPressed()
        {
            if (keypadService.HomeEnabled)
            {
                //fire view's HomeKeyPressed event
                CancelEventArgs cancelEvent = new CancelEventArgs(false);
                IPocketView pocketView = workspaceBody.ActiveSmartPart as IPocketView;
                if (pocketView != null)
                {
                    pocketView.PerformHomeKeyPressed(cancelEvent);
                    if (cancelEvent.Cancel)
                    {
                        return;
                    }
                }

                keypadService.PerformHomeKeyPressed(cancelEvent);
                if (cancelEvent.Cancel)
                {
                    return;
                }

                NavigationService.ShowHomeView();
            }
            base.OnHomeKeyPressed();
        }

        /// <summary>
        /// Startup work is queued to the thread pool so loading does not wait for services to
        /// start. The presenters are stored in the root work item under "presenter:..." keys. The
        /// title bar and navigation bar are shown in their workspaces at once, while the home view
        /// appears only after OnStartupDone.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            owner = RootWorkItem.Services.Get<Common.IOwnerSettings>().Owner;

            //deferred startup work happens in a background thread
            ThreadPool.QueueUserWorkItem(StartServicesThread);

            xvdsClient.GeneralMessageReceived += new GeneralMessageReceivedEventHandler(xvdsClient_GeneralMessageReceived);
            xvdsClient.GenericDataInputMessageReceived += xvdsClient_GenericDataInputMessageReceived;
            xvdsClient.GenericMessageReceived += xvdsClient_GenericMessageReceived;

            //create the new presenters and views
            HomeView homeView = RootWorkItem.SmartParts.GetOrCreate<HomeView>("view:Home");
            homePresenter = new HomePresenter(homeView);
            homePresenter.ExitClicked += homePresenter_ExitClicked;
            RootWorkItem.Items.Add(homePresenter, "presenter:Home");

            //bind the titlebar to the view
            TitleBarView titleBarView = RootWorkItem.SmartParts.GetOrCreate<TitleBarView>("view:TitleBar");
            titleBarPresenter = new TitleBarPresenter(titleBarView);
            titleBarPresenter.View.WifiStatusClicked += ITitleBarView_WifiStatusClicked;
            titleBarPresenter.View.UpdateClicked += ITitleBarView_UpdateClicked;

            RootWorkItem.Items.Add(titleBarPresenter, "presenter:TitleBar");
            workspaceHeader.Show(titleBarView);

            //bind the navigation bar to the view
            NavigationBarView navigationBarView = RootWorkItem.SmartParts.GetOrCreate<NavigationBarView>("view:NavigationBar");
            navigationBarPresenter = new NavigationBarPresenter(navigationBarView);
            navigationBarPresenter.View.BackClicked += NavigationBarView_BackClicked;
            navigationBarPresenter.View.HomeClicked += NavigationBarView_HomeClicked;
            RootWorkItem.Items.Add(navigationBarPresenter, "presenter:NavigationBar");
            workspaceNavigation.Show(navigationBarView);

            // BeginInvoke posts OnStartupDone to the message queue, so it runs after OnLoad has
            // returned. Connection and device-status events raised before then are not handled by
            // this form.
            BeginInvoke(new Action(() =>
            {
                OnStartupDone();
            }
            ));
        }

        /// <summary>
        /// The "print not supported" message appears only if the active view does not cancel; with
        /// no IPocketView active, nothing is shown.
        /// </summary>
        protected override void OnPrintKeyPressed()
        {
            IPocketView pocketView = workspaceBody.ActiveSmartPart as IPocketView;
            if (pocketView != null)
            {
                CancelEventArgs cancelEvent = new CancelEventArgs(false);
                pocketView.PerformPrintKeyPressed(cancelEvent);
                if (!cancelEvent.Cancel)
                {
                    MessageViewHelper.Show(Strings.PrintNotSupported, Strings.Print, MessageViewButtons.OK, MessageViewType.Info);
                }
            }
            base.OnPrintKeyPressed();
        }

        /// <summary>
        /// Handlers are attached here rather than in OnLoad, so these events are handled only once
        /// startup has finished.
        /// </summary>
        void OnStartupDone()
        {
            connectionService.VehiclePendingDisconnect += connectionService_VehiclePendingDisconnect;
            connectionService.VehiclePendingConnect += connectionService_VehiclePendingConnect;
            deviceStatusService.DeviceStatusRefreshed += deviceStatusService_DeviceStatusRefreshed;

            NavigationService.ShowHomeView();
        }

        void connectionService_VehiclePendingDisconnect(object sender, EventArgs e)
        {
            // Polling waits in a loop, so it runs on a thread-pool thread rather than in the event
            // raiser's thread.
            ThreadPool.QueueUserWorkItem(PollSafeToDisconnect);
        }

        /// <summary>
        /// The ignition came on with no vehicle connected (raised off the UI thread). Unless the
        /// scan presenter holds the connection back (bus diagnostics, an install), the scan view
        /// scans in the normal mode.
        /// </summary>
        void connectionService_VehiclePendingConnect(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until the UI-thread check and any scan start have
            // finished.
            Invoke(new Action(() =>
            {
                if (NavigationService.GetScanPresenter().CheckForConnectionPending())
                {
                    NavigationService.ShowScanView();
                    RootWorkItem.Services.Get<IScanVehicleService>().BeginScan(AutoIdScanMode.Normal);
                }
            }));
        }

        void deviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // A refresh that did not succeed never triggers the migration check, so the once-a-day
            // and one-shot state stays untouched.
            if (deviceStatusService.RefreshState != RefreshState.Successful) { return; }

            if (MigrationToUrsRequired())
            {
                // The check itself runs on the event's thread; only showing the migration view is
                // handed to RootWorkItem.Invoke.
                RootWorkItem.Invoke(new Action(() => NavigationService.ShowMigrateToUrsView()));
            }
        }

        /// <summary>
        /// The delegate runs on the UI thread through Invoke, so its 1000 ms wait blocks the UI
        /// too. Each round therefore takes about 1.1 s: 1000 ms in the delegate plus the 100 ms
        /// sleep. The loop ends only when no module is running an IO command and no test is
        /// running; disconnect then begins and the scan view is shown.
        /// </summary>
        void PollSafeToDisconnect(object state)
        {
            Action del = null;
            bool poll = true;

            while (poll)
            {
                // Built once and reused on every round; it captures poll, which the loop reads
                // after the synchronous Invoke returns.
                if (del == null)
                {
                    del = new Action(() =>
                    {
                        //wait for a while to give VCIs the time to flush XVDS output to PocketIQ
                        //once an XVDS request completes.
                        System.Threading.Thread.Sleep(1000);

                        //check if commands still running
                        if (xvdsClient.Modules.Count(m => m.RunningIOCommand) > 0) { return; }

                        //check if tests still running
                        if (guiExtensionManager.TestRunning) { return; }

                        connectionService.BeginDisconnect();
                        NavigationService.ShowScanView();

                        poll = false;
                    });
                }

                Invoke(del);
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// This method represents the work item executed by a thread from the thread pool.
        /// </summary>
        void StartServicesThread(object state)
        {
            // Runs on a thread-pool thread queued by OnLoad. The installed-applications cache is
            // refreshed before any service starts, and the services then start one after another
            // in this order.
            RootWorkItem.Services.Get<IActivationCodeManagerService>().UpdateInstalledApplicationsCache();

            //start deferred services
            RootWorkItem.Services.Get<IStorageCardService>().Start();
            RootWorkItem.Services.Get<ISignalStrengthService>().Start();
            RootWorkItem.Services.Get<ILocalManifestDiscoveryService>().Start();
            RootWorkItem.Services.Get<IRemoteManifestDiscoveryService>().Start();
            RootWorkItem.Services.Get<ISoftwareRegistrationService>().Start();
            RootWorkItem.Services.Get<ISoftwareUpdateService>().Start();
            RootWorkItem.Services.Get<IDeviceStatusService>().Start();
            RootWorkItem.Services.Get<IDateTimeService>().Start();
        }

        /// <summary>
        /// Returns true if the Network ScreenPlay is active (or is about to be activated).
        /// Returns false otherwise.
        /// </summary>
        public bool IsNetworkScreenPlayActive()
        {
            // Tests the active body view against the eight network view interfaces; a new network
            // view must be added here, or the title bar's Wi-Fi icon will open the network views
            // again while it is shown.
            return
                CommonWorkspaces.Body.ActiveSmartPart is INetworkView ||
                CommonWorkspaces.Body.ActiveSmartPart is IWirelessNetworksView ||
                CommonWorkspaces.Body.ActiveSmartPart is IConnectWirelessNetworkView ||
                CommonWorkspaces.Body.ActiveSmartPart is IAddWirelessNetworkView ||
                CommonWorkspaces.Body.ActiveSmartPart is IConfigureAdapterView ||
                CommonWorkspaces.Body.ActiveSmartPart is IConfigureProxyView ||
                CommonWorkspaces.Body.ActiveSmartPart is INetworkAdapterStatusView ||
                CommonWorkspaces.Body.ActiveSmartPart is IWirelessOptionsView;
        }

        void homePresenter_ExitClicked(object sender, EventArgs e)
        {
            // Close goes through OnClosing, which stops the background services.
            Close();
        }

        void NavigationBarView_BackClicked(object sender, EventArgs e)
        {
            // The on-screen button reuses the hardware key path, including the BackEnabled check
            // and cancellation by the view.
            OnBackKeyPressed();
        }

        void NavigationBarView_HomeClicked(object sender, EventArgs e)
        {
            // Shares the hardware home-key path, so HomeEnabled and view cancellation apply here
            // as well.
            OnHomeKeyPressed();
        }

        void ITitleBarView_WifiStatusClicked(object sender, EventArgs e)
        {
            // Ethernet opens the network views unless one is already active or navigation is
            // disabled; RDV shows an error asking for the vehicle to be disconnected; any other
            // connection type does nothing.
            switch (connectionService.ConnectionType)
            {
                case ConnectionType.Ethernet:
                    if (!IsNetworkScreenPlayActive() && keypadService.NavigationEnabled)
                    {
                        NavigationService.ShowNetworksView();
                    }
                    break;
                case ConnectionType.RDV:
                    MessageViewHelper.Show(Strings.DisconnectVehicle, Strings.Error, MessageViewButtons.OK, MessageViewType.Error);
                    break;
            }
        }

        void ITitleBarView_UpdateClicked(object sender, EventArgs e)
        {
            // Updating is offered only over Ethernet; every other connection type gets an
            // information message.
            if (connectionService.ConnectionType != ConnectionType.Ethernet)
            {
                messageDialogService.Show(Strings.FeatureNotAvailableWhileConnected, Strings.UpdateDevice, MessageViewButtons.OK, MessageViewType.Info);
            }
            else
            {
                NavigationService.ShowSoftwareUpdateView();
            }
        }

        void xvdsClient_GeneralMessageReceived(object sender, GeneralMessageReceivedEventArgs e)
        {
            // FlashingProgress shows the message in the task dialog and HideProgress hides that
            // dialog; any other reason is shown in a plain message box with the message's title.
            Invoke(new Action(() =>
            {
                ReasonIdentifiers reason = (ReasonIdentifiers)e.Reason;
                switch (reason)
                {
                    case ReasonIdentifiers.FlashingProgress:
                        {
                            ITaskDialogService taskDialogService = RootWorkItem.Services.Get<ITaskDialogService>();
                            taskDialogService.Show(e.Message);
                            break;
                        }
                    case ReasonIdentifiers.HideProgress:
                        {
                            ITaskDialogService taskDialogService = RootWorkItem.Services.Get<ITaskDialogService>();
                            taskDialogService.Hide();
                            break;
                        }
                    default:
                        {
                            MessageBox.Show(e.Message, e.Title);
                            break;
                        }
                }
            }
            ));
        }

        void xvdsClient_GenericDataInputMessageReceived(object sender, GenericDataInputMessageReceivedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                // parameters[0] holds the input type as an invariant-culture integer and
                // parameters[1] holds the prompt. An empty split throws ArgumentException, which
                // Invoke rethrows on the XVDS thread.
                string[] parameters = XvdsClient.SplitXvdsMessage(e.Message);

                if (parameters.Length == 0)
                    throw new System.ArgumentException();

                // The incoming response is used as the dialog's starting text and is written back
                // as the response after the dialog closes.
                string userInput = e.ResponseMessage;

                DataInputType dataInputType = (DataInputType)Convert.ToInt32(parameters[0], CultureInfo.InvariantCulture);
                switch (dataInputType)
                {
                    case DataInputType.Generic:
                    case DataInputType.String:
                    case DataInputType.Numeric:
                    case DataInputType.EnterPassword:
                        {
                            ITaskDialogService taskDialogService = RootWorkItem.Services.Get<ITaskDialogService>();
                            // The progress dialog is hidden first so it does not stay over the
                            // input dialog.
                            taskDialogService.Hide();

                            e.Result = ShowTextInputDialog(parameters[1], (MessageViewButtons)e.Buttons, e.PasswordCharacter, ref userInput);
                            break;
                        }
                    case DataInputType.Radio:
                    default:
                        {
                            // Radio input, and any type not listed above, throws
                            // NotSupportedException; Invoke rethrows it on the calling thread.
                            throw new NotSupportedException();
                        }
                }

                e.ResponseMessage = userInput;
            }
            ));
        }

        void xvdsClient_GenericMessageReceived(object sender, GenericMessageReceivedEventArgs e)
        {
            Invoke(new Action(() =>
            {
                ITaskDialogService taskDialogService = RootWorkItem.Services.Get<ITaskDialogService>();
                // Any progress dialog is hidden before the message is shown. The button choice is
                // returned to the XVDS client as an int in e.Result.
                taskDialogService.Hide();

                e.Result = (int)MessageViewHelper.Show(e.Message, string.Empty, (MessageViewButtons)e.Buttons, (MessageViewType)e.Icon);
            }
            ));
        }
    }
}
