/*
 * Shows a flat list of strings and returns the activated one as the string payload of
 * ItemActivate, so the caller matches on the displayed text.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IConfigureView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<string>> ItemActivate;
        void DisplayItems(IEnumerable<string> items);
    }
}
