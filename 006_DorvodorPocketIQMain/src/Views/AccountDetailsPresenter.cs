/*
 * Shows the device owner's account details in a view, getting the device status on demand. On
 * activation the presenter subscribes to the status service's refresh event. If a refresh has
 * already completed, it renders at once; otherwise it shows a progress dialog and starts a
 * refresh. The event is passed through RootWorkItem.Invoke before the result is handled. A
 * completed refresh fills the view when the device is registered; an unregistered device or a
 * failed refresh shows a warning and navigates back. Deactivation removes the subscription.
 */
using System;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Urs;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Services;
using Action = System.Action;

namespace Dorvodor.PocketIQ.Main.Views
{
    class AccountDetailsPresenter
    {
        public AccountDetailsPresenter(IAccountDetailsView view)
        {
            View = view;

            View.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Activated);
            View.Deactivated += new EventHandler<GenericEventArgs<ISmartPart>>(View_Deactivated);
        }

        public IAccountDetailsView View { get; private set; }
        #region Services

        [ServiceDependency]
        IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        #endregion

        void OnDeviceStatusRefreshed()
        {
            // Only Complete and Failed are handled; any other state leaves the progress dialog up
            // and waits for a later event.
            switch (DeviceStatusService.RefreshState)
            {
                case RefreshState.Complete:
                    // The progress dialog shown by View_Activated is hidden before any result or
                    // warning appears.
                    TaskDialogService.Hide();

                    if (DeviceStatusService.Registered)
                    {
                        ShowAccountDetails(DeviceStatusService.Owner);
                    }
                    else
                    {
                        MessageDialogService.Show(Strings.DeviceMustBeRegistered, Strings.OwnerInformation,
                            MessageViewButtons.Ok, MessageViewType.Warning);
                        NavigationService.ShowPreviousView();
                    }

                    break;

                case RefreshState.Failed:
                    TaskDialogService.Hide();
                    MessageDialogService.Show(DeviceResponseCodeLookup.GetMessage(DeviceStatusService.LastResponse), Strings.OwnerInformation, MessageViewButtons.Ok, MessageViewType.Warning);
                    NavigationService.ShowPreviousView();
                    break;
            }
        }

        void ShowAccountDetails(Owner owner)
        {
            View.Address1 = owner.Address1;
            View.Address2 = owner.Address2;
            View.City = owner.City;
            View.CompanyName = owner.OrganizationName;
            View.Country = owner.Country;
            View.Email = owner.Email;
            View.FullName = owner.FullName;
            View.OrgReference = owner.OrganizationReference;
            View.UserPhone = owner.UserPhone;
            View.PostalCode = owner.PostalCode;
            View.Region = owner.Region;
            View.Username = owner.Username;
            View.CompanyPhone = owner.CompanyPhone;
        }

        void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // The event is not handled where it is raised but routed through RootWorkItem.Invoke
            // before the state is read.
            RootWorkItem.Invoke((Action)delegate { OnDeviceStatusRefreshed(); });
        }

        void View_Activated(object sender, EventArgs e)
        {
            // Subscribing before checking the state and calling Refresh means a completion raised
            // by that refresh is still caught.
            DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;

            // An earlier completed refresh is reused without a new request, so the details shown
            // come from that earlier result.
            if (DeviceStatusService.RefreshState == RefreshState.Complete)
            {
                OnDeviceStatusRefreshed();
            }
            else
            {
                TaskDialogService.Show(Strings.GettingDeviceStatus);
                DeviceStatusService.Refresh();
            }
        }

        void View_Deactivated(object sender, EventArgs e)
        {
            // Without this removal each reactivation would add another handler and every refresh
            // would be handled more than once.
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;
        }
    }
}
