/*
 * Declares a view that lists wireless networks and raises one event when an item is activated and
 * another when the selection changes.
 */
using System;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IWirelessNetworksView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler<GenericEventArgs<NetworkItem>> ItemActivate;
        /// <summary>
        /// Selection changes report only a String, whereas activation passes the whole NetworkItem.
        /// </summary>
        event EventHandler<GenericEventArgs<String>> SelectedItemChanged;

        void DisplayWirelessNetworks (IEnumerable<NetworkItem> items);
    }
}
