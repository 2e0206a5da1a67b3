/*
 * Declares a view that shows selectable items and requests removal of a vehicle application
 * through a typed event.
 */
using System;
using System.Collections.Generic;

using Dorvodor.IQ.Platform;
using ActivationCodeDecoder = Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IUninstallApplicationsView : IPocketView, ISmartPart, IDisposable
    {
        /// <summary>
        /// Caption has no setter, so only the view supplies it.
        /// </summary>
        String Caption { get; }

        /// <summary>
        /// The argument carries an ActivationCodeDecoder.VehicleApplication, not the SelectableItem
        /// passed to DisplayItems.
        /// </summary>
        event EventHandler<GenericEventArgs<ActivationCodeDecoder.VehicleApplication>> UninstallItem;

        void DisplayItems (IEnumerable<SelectableItem> items);
    }
}
