/*
 * Network list built from NetworkItem objects and refreshed one at a time through
 * UpdateNetworkItem. Activation still returns a string, and ConnectedToInternet is a separate
 * flag.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface INetworkView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<string>> ItemActivate;

        bool ConnectedToInternet { get; set; }

        void DisplayItems(IEnumerable<NetworkItem> items);
        void UpdateNetworkItem(NetworkItem item);
    }
}
