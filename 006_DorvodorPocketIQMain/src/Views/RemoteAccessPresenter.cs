/*
 * Turns remote access on and off from the remote access view by driving an external client
 * executable and its helper tools under the root directory. Enabling checks that all four tools
 * exist, writes proxy settings into the client's ini file, runs the ini checker and waits for it,
 * then starts the client and watches it on a thread-pool thread. remoteAccessProcess is the shared
 * state: it is non-null while a client started here runs, and the watcher clears it when that
 * process exits, also switching the view's enabled flag off on the UI thread. Disabling only
 * launches the unloader.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Infrastructure.BusinessObjects;
    using Infrastructure.Constants;
    using Infrastructure.Views;
    using Dorvodor.CE.IO;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using Common;
    using IQ.Common;

    internal class RemoteAccessPresenter
    {
        public readonly IRemoteAccessView IRemoteAccessView;

        /// <summary>
        /// Non-null only between launching the client and the watcher seeing it exit. It both
        /// blocks a second launch and decides whether disabling does anything.
        /// </summary>
        private Process remoteAccessProcess;

        public RemoteAccessPresenter(IRemoteAccessView remoteAccessView)
        {

            IRemoteAccessView = remoteAccessView;

            IRemoteAccessView.Activated += IRemoteAccessView_Activated;
            IRemoteAccessView.DisableRemoteAccess += IRemoteAccessView_DisableRemoteAccess;
            IRemoteAccessView.EnableRemoteAccess += IRemoteAccessView_EnableRemoteAccess;
        }

        public static string NetSupportClient
        {
            get { return Path.Combine(Paths.RootDirectory, @"NetSupportManager\client32.exe"); }
        }

        public static string NetSupportClientUnloader
        {
            get { return Path.Combine(Paths.RootDirectory, @"NetSupportManager\clunload.exe"); }
        }

        public static string NetSupportClientIni
        {
            get { return Path.Combine(Paths.RootDirectory, @"NetSupportManager\client32.ini"); }
        }

        public static string NetSupportClientIniChecker
        {
            get { return Path.Combine(Paths.RootDirectory, @"NetSupportManager\cksini.exe"); }
        }

        /// <summary>
        /// Does nothing unless a client started here is tracked and the unloader exists. The
        /// unloader is started without waiting, and the field is not cleared here;
        /// RemoteAccessProcessWait resets the field and the view when the client exits.
        /// </summary>
        private void DisableRemoteAccess()
        {
            if (remoteAccessProcess != null)
            {
                if (File.Exists(NetSupportClientUnloader))
                {
                    var processInfo = new ProcessStartInfo
                    {
                        FileName = NetSupportClientUnloader
                    };

                    var process = new Process { StartInfo = processInfo };
                    process.Start();
                }
            }
        }

        /// <summary>
        /// Returns false after an error message if any of the four files is missing, otherwise
        /// true. When a client is already running, the ini is still rewritten and the checker still
        /// runs, but no second client starts.
        /// </summary>
        private bool EnableRemoteAccess()
        {
            if (!File.Exists(NetSupportClient) || !File.Exists(NetSupportClientIni) ||
                !File.Exists(NetSupportClientIniChecker) || !File.Exists(NetSupportClientUnloader))
            {
                MessageViewHelper.Show(Strings.RemoteAccessNotInstalled, Strings.RemoteAccess, MessageViewButtons.OK, MessageViewType.Error);
                return false;
            }

            IniFile remoteAccessIniFile = IniFile.FromFile(NetSupportClientIni);

            // Adjust the Remote Access .ini file contents which configures proxy settings.

            if (PocketIQProxy.Address != null)
            {
                remoteAccessIniFile["HTTP"]["UseWebProxy"] = "1";
                remoteAccessIniFile["HTTP"]["WebProxy"] = PocketIQProxy.Address.ToString();
            }
            else
            {
                remoteAccessIniFile["HTTP"]["UseWebProxy"] = "0";
                remoteAccessIniFile["HTTP"]["WebProxy"] = string.Empty;
            }

            remoteAccessIniFile.Save(NetSupportClientIni);

            // Run cksini.exe (this NetSupport util. writes/updates the ini file with device specific data)

            var iniCheckerProcess = new Process();
            // The checker runs with /q and must finish before the client starts, so the client
            // reads the ini after the checker has updated it.
            iniCheckerProcess.StartInfo.Arguments = "/q";
            iniCheckerProcess.StartInfo.FileName = NetSupportClientIniChecker;
            iniCheckerProcess.Start();
            
            // This blocks until the process exits
            iniCheckerProcess.WaitForExit();

            // Launch the NetSupport Client

            if (remoteAccessProcess == null)
            {
                remoteAccessProcess = new Process();
                remoteAccessProcess.StartInfo.FileName = NetSupportClient;
                remoteAccessProcess.Start();

                // The watcher occupies a pool thread until the client exits.
                ThreadPool.QueueUserWorkItem(RemoteAccessProcessWait);

                IRemoteAccessView.RemoteAccessEnabled = true;
            }

            return true;
        }

        private void IRemoteAccessView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            IRemoteAccessView.DeviceName = PocketIQRegistry.DeviceName;
            // Enabled shows whether a client started by this presenter is still tracked.
            IRemoteAccessView.RemoteAccessEnabled = remoteAccessProcess != null;
        }

        private void IRemoteAccessView_DisableRemoteAccess(object sender, EventArgs e)
        {
            DisableRemoteAccess();
        }

        private void IRemoteAccessView_EnableRemoteAccess(object sender, EventArgs e)
        {
            if (!EnableRemoteAccess())
            {
                // On failure the workspace goes back to the view shown before this one.
                CommonWorkspaces.Body.Show(IRemoteAccessView.PreviousView);
            }
        }

        private void RemoteAccessProcessWait(object state)
        {
            // Runs on a pool thread and clears the field before the view update, which
            // RootWorkItem.Invoke carries onto the UI thread.
            remoteAccessProcess.WaitForExit();
            remoteAccessProcess = null;

            RootWorkItem.Invoke(new Action(
                () => { IRemoteAccessView.RemoteAccessEnabled = false; }
            ));
        }
    }
}
