/*
 * Shows SelectableItem entries and reports activation as a string, so the chosen option is
 * identified by text rather than by the object shown.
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
    public interface IScanMenuView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<string>> ItemActivate;
        void DisplayItems(IEnumerable<SelectableItem> items);
    }
}
