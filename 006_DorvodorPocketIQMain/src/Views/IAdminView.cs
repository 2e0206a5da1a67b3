/*
 * Declares a menu view that shows selectable items and raises ItemActivate with a string naming
 * the chosen item.
 */
using System.Collections;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System;
using Dorvodor.PocketIQ.Main.Model;
using System.Collections.Generic;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IAdminView : IPocketView, ISmartPart, IDisposable
    {
        void DisplayItems(IEnumerable<SelectableItem> items);

        event EventHandler<GenericEventArgs<string>> ItemActivate;
    }
}
