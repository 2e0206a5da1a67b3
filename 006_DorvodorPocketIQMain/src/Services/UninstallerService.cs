/*
 * Uninstalls a batch of cab items on a background thread and reports each item's progress, then
 * completion, through events. BeginUninstallApplications stores the items, resets their status to
 * Unknown and starts the worker thread. UninstallThread then walks the same items in order. It
 * marks each item Uninstalling, calls Uninstall.UninstallApplication with the vehicle
 * application's name, and then marks it UninstallSuccess or UninstallFailed. Every status change
 * passes through SetStatus, which stores the error and status before raising StatusChanged. Both
 * events are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OpenNETCF.IoC;
using Dorvodor.IQ.CabSupport;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Services
{
    public class UninstallerService : IUninstallerService
    {
        #region Fields (3) 

        private IEnumerable<ICabItem> installers;
        public event EventHandler UninstallComplete;
        public event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;
        private Thread thread;

        #endregion Fields 

        #region Methods (6) 

        // Public Methods (1) 

        public void BeginUninstallApplications(IEnumerable<ICabItem> installers)
        {
            this.installers = installers;
            // The foreach casts each item to Entities.CabItem, so any other ICabItem
            // implementation throws InvalidCastException here, before the thread starts.
            foreach (Entities.CabItem installer in installers)
            {
                installer.Status = CabStatus.Unknown;
            }
            thread = new Thread(UninstallThread) { Name = "Uninstall Thread" };
            thread.Start();
        }

        // Private Methods (5) 

        private void UninstallThread()
        {
            foreach (Entities.CabItem installer in installers)
            {
                SetStatus(installer, CabStatus.Uninstalling);

                Uninstall.Result result = Uninstall.UninstallApplication(installer.VehicleApplication.Name);

                if (result.Uninstalled)
                {
                    SetStatus(installer, CabStatus.UninstallSuccess);
                }
                else
                {
                    // The error from the result is stored on the item, so StatusChanged
                    // subscribers can read it with the failed status.
                    SetStatus(installer, CabStatus.UninstallFailed, result.Error);
                }
            }
            // Raised once, after every item has been attempted, whether each one succeeded or
            // failed.
            OnUninstallComplete(EventArgs.Empty);
        }

        private void OnUninstallComplete(EventArgs e)
        {
            if (UninstallComplete != null)
                UninstallComplete(this, e);
        }

        private void OnStatusChanged(Entities.CabItem installer)
        {
            if (StatusChanged != null)
                StatusChanged(this, new GenericEventArgs<ICabItem>(installer));
        }

        private void SetStatus(Entities.CabItem installer, CabStatus status)
        {
            SetStatus(installer, status, null);
        }

        private void SetStatus(Entities.CabItem installer, CabStatus status, Object error)
        {
            installer.Error = error;
            installer.Status = status;
            OnStatusChanged(installer);
        }

        #endregion Methods 

    }
}
