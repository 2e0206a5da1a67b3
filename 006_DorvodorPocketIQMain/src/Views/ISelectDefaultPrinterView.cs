/*
 * Lists Printer objects and returns the chosen Printer itself through ItemActivate, unlike the
 * list that answers with a string.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface ISelectDefaultPrinterView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<Printer>> ItemActivate;
        void DisplayItems(IEnumerable<Printer> items);
    }
}
