/*
 * Declares an internal view that shows NetworkItem entries and reports an activation with a
 * string.
 */
using System;

using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal interface IWirelessOptionsView : IPocketView, ISmartPart, IDisposable
    {
        /// <summary>
        /// Activation yields a String argument here, not the NetworkItem itself.
        /// </summary>
        event EventHandler<GenericEventArgs<String>> ItemActivate;

        void DisplayItems (IEnumerable<NetworkItem> items);
    }
}
