/*
 * Starts the application-activation flow once device status is known. A status that has already
 * refreshed successfully is used at once; otherwise a busy dialog is shown while a refresh runs.
 * On success, a registered device goes to the product key view and an unregistered one gets an
 * error message; a failed refresh opens the activate-applications view instead.
 */
using System;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Main.Services;

namespace Dorvodor.PocketIQ.Main.Workflows
{
    class ActivateApplicationsWorkflow : Workflow
    {
        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        public override void Start()
        {
            base.Start();
            if (this.DeviceStatusService.RefreshState == RefreshState.Success)
            {
                this.OnGetDeviceStatusSuccess();
            }
            else
            {
                this.TaskDialogService.Show(Strings.GettingDeviceStatus);
                // Subscribing before Refresh puts the handler in place whenever the refresh
                // completes.
                this.DeviceStatusService.DeviceStatusRefreshed += this.DeviceStatusService_DeviceStatusRefreshed;
                this.DeviceStatusService.Refresh();
            }
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // Unsubscribes first so later refreshes do not rerun this workflow's steps.
            this.DeviceStatusService.DeviceStatusRefreshed -= this.DeviceStatusService_DeviceStatusRefreshed;
            // The result is handled through RootWorkItem.Invoke, which hides the busy dialog
            // before branching on the refresh state.
            RootWorkItem.Invoke(new Action(() =>
            {
                this.TaskDialogService.Hide();
                if (this.DeviceStatusService.RefreshState == RefreshState.Success)
                {
                    this.OnGetDeviceStatusSuccess();
                }
                else
                {
                    this.OnGetDeviceStatusFailure();
                }
            }));
        }

        private void OnGetDeviceStatusSuccess()
        {
            if (this.DeviceStatusService.Registered)
            {
                NavigationService.ShowProductKeyView();
            }
            else
            {
                this.MessageDialogService.Show(Strings.MustRegisterBeforeActivatingApps, Strings.ActivateApplications, Infrastructure.BusinessObjects.MessageViewButtons.OK, Infrastructure.BusinessObjects.MessageViewType.Error);
            }
        }
        
        private void OnGetDeviceStatusFailure()
        {
            NavigationService.ShowActivateApplicationsView();
        }
    }
}
