/*
 * Builds the administration menu and routes a chosen entry to the matching screen. The constructor
 * subscribes to the view's Activated and ItemActivate events, and the presenter only acts when the
 * view raises them. On activation it rebuilds a fixed list of six entries. On selection it
 * compares the entry text against the same Strings values. The connection and dialog services are
 * filled in by the OpenNETCF IoC container, and two entries are refused while a connection is
 * open.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class AdminPresenter
    {
        public AdminPresenter(IAdminView view)
        {
			View = view;
            // The list is rebuilt on every activation, so nothing is shown until the view raises
            // Activated.
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

		public IAdminView View { get; private set; }

        [ServiceDependency]
        private ConnectionService	ConnectionService	{ get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        private void View_Activated(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void View_ItemActivate(object sender, GenericEventArgs<string> e)
        {
            // Matching is done on the displayed text, so each branch must use the same Strings
            // value as UpdateView; text that matches no branch is ignored.
            if (e.Value == Strings.UpdateDevice)
            {
                // Any connection type other than None blocks this entry, and the dialog uses the
                // entry text as its title.
                if (ConnectionService.ConnectionType != ConnectionType.None)
                {
                    MessageDialogService.Show(Strings.FeatureNotAvailableWhileConnected, Strings.UpdateDevice, MessageViewButtons.Ok, MessageViewType.Information);
                }
                else
                {
                    NavigationService.ShowSoftwareUpdateView();
                }
            }
            else if (e.Value == Strings.ManageApplications)
            {
                if (ConnectionService.ConnectionType != ConnectionType.None)
                {
                    MessageDialogService.Show(Strings.FeatureNotAvailableWhileConnected, Strings.ManageApplications, MessageViewButtons.Ok, MessageViewType.Information);
                }
                else
                {
                    NavigationService.ShowManageApplicationsView();
                }
            }
            else if (e.Value == Strings.AdminDateTime)
            {
                // The remaining entries open no matter what the connection state is.
                NavigationService.ShowDateTimeView();
            }
            else if (e.Value == Strings.AdminManageConnections)
            {
                NavigationService.ShowConnectionsView();
            }
			else if (e.Value == Strings.ConfigurePocketIQ)
			{
				NavigationService.ShowConfigureView();
			}
            else if (e.Value == Strings.AboutPocketIQ)
            {
                NavigationService.ShowAboutView();
            }
        }

        private void UpdateView()
        {
			// The array order sets the order of the entries on screen.
			var items = new[]
            {
                new SelectableItem(Strings.UpdateDevice),
                new SelectableItem(Strings.ManageApplications),
                new SelectableItem(Strings.AdminDateTime),
                new SelectableItem(Strings.AdminManageConnections),
				new SelectableItem(Strings.ConfigurePocketIQ),
                new SelectableItem(Strings.AboutPocketIQ)
            };

            View.DisplayItems(items);
        }
    }
}
