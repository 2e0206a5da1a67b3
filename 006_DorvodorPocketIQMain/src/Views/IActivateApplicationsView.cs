/*
 * Declares the view that ActivateApplicationsPresenter drives. DisplayItems receives the sorted
 * unregistered applications or a single placeholder, and ActivateItem carries the chosen
 * VehicleApplication back to start activation.
 */
using System.Collections;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using System.Collections.Generic;
using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IActivateApplicationsView : IPocketView, ISmartPart, IDisposable
    {
        void DisplayItems(IEnumerable<SelectableItem> items);

        event EventHandler<GenericEventArgs<VehicleApplication>> ActivateItem;
    }
}
