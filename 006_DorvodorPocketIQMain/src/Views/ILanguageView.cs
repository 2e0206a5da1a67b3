/*
 * Language picker over plain strings. DisplayItems fills the list, CurrentLanguage holds a string
 * alongside it, and ItemActivate returns the chosen string.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ILanguageView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<string>> ItemActivate;

        string CurrentLanguage { get; set; }
        void DisplayItems(IEnumerable<string> items);
    }
}
