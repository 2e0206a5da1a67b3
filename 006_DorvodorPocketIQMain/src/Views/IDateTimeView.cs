/*
 * Lists SelectableItem entries and returns the activated entry through ItemActivate as the
 * SelectableItem object itself, not as text.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IDateTimeView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<SelectableItem>> ItemActivate;
        void DisplayItems(IEnumerable<SelectableItem> items);
    }
}
