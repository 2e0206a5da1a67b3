/*
 * Destination picker. The caller lists SelectableItem destinations and can refresh one with
 * UpdateDestinationItem. DestinationSelected carries the item, and ContinueClicked or
 * CancelClicked ends the choice.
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
    interface ISelectDriveView : ISmartPart, IPocketView
    {
        event EventHandler CancelClicked;
        event EventHandler ContinueClicked;
        event EventHandler<GenericEventArgs<SelectableItem>> DestinationSelected;

        void SetDisplayedDestinationItems(IEnumerable<SelectableItem> items);
        void UpdateDestinationItem(SelectableItem item);
    }
}
