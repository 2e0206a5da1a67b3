/*
 * A ProductKey string, ProductKeyApplied to signal entry, and ShowErrorMessage for feedback; the
 * members match the hardware key view.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IProductKeyView : ISmartPart, IPocketView
    {
        event EventHandler ProductKeyApplied;

        string ProductKey { get; set; }
        void ShowErrorMessage(string errorMessage);
    }
}
