/*
 * Handles the advanced tools screen by telling the view whether a generic connection is active,
 * passing three buttons on to NavigationService, and switching scan-vehicle logging on and off.
 * Logging runs through the static XvdsLogger, so its state is shared beyond this presenter, and it
 * is read again after each toggle instead of being tracked here.
 */
using System;
using System.IO;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
    {
    internal class AdvancedToolsPresenter
        {
        /// <summary>
        /// Creates a new <see cref="AdvancedToolsPresenter"/>.
        /// </summary>
        /// <param name="view">The view controlled by this presenter.</param>
        public AdvancedToolsPresenter(IAdvancedToolsView view)
            {
            this.View = view;

            this.View.Activated += this.View_Activated;
            this.View.BusDiagnostics += this.View_BusDiagnostics;
            this.View.RecordData += this.View_RecordData;
            this.View.RemoteAccess += this.View_RemoteAccess;
            this.View.ToggleScanVehicleLogging += this.View_ToggleScanVehicleLogging;
            }

        /// <summary>
        /// Gets the view controlled by this presenter.
        /// </summary>
        public IAdvancedToolsView View
            {
            get;
            private set;
            }

        [ServiceDependency]
        private ConnectionService ConnectionService
            {
            get;
            set;
            }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService
            {
            get;
            set;
            }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
            {
            // Only a Generic connection counts as a connected vehicle; any other ConnectionType
            // value sets false.
            this.View.VehicleConnected = this.ConnectionService.ConnectionType == ConnectionType.Generic;
            }

        private void View_BusDiagnostics(object sender, EventArgs e)
            {
            NavigationService.ShowBusDiagnosticsView();
            }

        private void View_RecordData(object sender, EventArgs e)
            {
            NavigationService.StartRecordDataWorkflow();
            }

        private void View_RemoteAccess(object sender, EventArgs e)
            {
            NavigationService.ShowRemoteAccessView();
            }

        private void View_ToggleScanVehicleLogging(object sender, EventArgs e)
            {
            // Ensure directory exists
            var directory = Path.Combine(Dorvodor.IQ.Common.Paths.XvdsDirectory, "ScanVehicleLogs");
            // The log directory under XvdsDirectory is created on demand, before any start,
            // because the log file path points into it.
            if (!Directory.Exists(directory))
                {
                Directory.CreateDirectory(directory);
                }

            // Toggle scan vehicle logging
            if (IsScanVehicleLoggingEnabled())
                {
                // A failed stop or start is reported in a dialog rather than rethrown; only
                // XvdsException is caught.
                try
                    {
                    XvdsLogger.Stop();
                    }
                catch (XvdsException)
                    {
                    MessageDialogService.Show("Error stopping scan vehicle logging.", "Error", Infrastructure.BusinessObjects.MessageViewButtons.Ok, Infrastructure.BusinessObjects.MessageViewType.Error);
                    }
                }
            else
                {
                try
                    {
                    var filename = GetAutoIdLoggingFileName(directory);
                    // Appends to a file of that name if one exists, and requests AutoIdScan as the
                    // only author, which is what IsScanVehicleLoggingEnabled checks for.
                    XvdsLogger.Start(filename, 100000, new LogAuthor[] { LogAuthor.AutoIdScan }, LogFileOptions.AppendData);
                    }
                catch (XvdsException)
                    {
                    MessageDialogService.Show("Error starting scan vehicle logging.", "Error", Infrastructure.BusinessObjects.MessageViewButtons.Ok, Infrastructure.BusinessObjects.MessageViewType.Error);
                    }
                }

            // The state is queried again after the attempt, so the view shows the logger's real
            // state even when Start or Stop failed.
            this.View.ScanVehicleLoggingEnabled = IsScanVehicleLoggingEnabled();
            }

        private static bool IsScanVehicleLoggingEnabled()
            {
            // Logging started only for other authors reads as disabled, so the toggle then calls
            // Start rather than Stop.
            return XvdsLogger.LoggingStarted && XvdsLogger.Authors.Contains(LogAuthor.AutoIdScan);
            }

        private static string GetAutoIdLoggingFileName(string directory)
            {
            // The sortable "s" format gives yyyy-MM-ddTHH:mm:ss; removing the colons, which file
            // names cannot contain, yields a name like AutoIdLogging_yyyy-MM-ddTHHmmss with no
            // extension.
            return Path.Combine(directory, string.Format("AutoIdLogging_{0}", DateTime.Now.ToString("s").Replace(":", string.Empty)));
            }
        }
    }
