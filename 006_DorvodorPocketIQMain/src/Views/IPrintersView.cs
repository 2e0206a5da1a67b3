/*
 * Lists Printer objects but returns activation as a string, so the caller must locate the printer
 * from that string.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Common;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IPrintersView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<string>> ItemActivate;
        void DisplayItems(IEnumerable<Printer> items);
    }
}
