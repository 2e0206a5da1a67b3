/*
 * Presenter for a connections menu: each time the view is activated it fills the view with the
 * Network and Printers entries. When an entry is activated, it opens the matching view through
 * NavigationService.
 */
using System;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Main.Services;


namespace Dorvodor.PocketIQ.Main.Views
{
    class ConnectionsPresenter
    {
        public ConnectionsPresenter(IConnectionsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

        public IConnectionsView View { get; private set; }

        void View_ItemActivate(object sender, GenericEventArgs<string> e)
        {
            // Matching compares the displayed string, so any entry other than these two is
            // ignored.
            if (e.Value == Strings.Network)
            {
                NavigationService.ShowNetworksView();
            }
            else if (e.Value == Strings.Printers)
            {
                NavigationService.ShowPrintersView();
            }
        }

        void View_Activated(object sender, EventArgs e)
        {
            string[] items = { Strings.Network, Strings.Printers };
            View.DisplayItems(items);
        }
    }
}
