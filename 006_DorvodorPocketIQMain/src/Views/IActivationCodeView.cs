/*
 * Declares a view for typing an activation code by hand. It raises CodeApplied and lets a
 * presenter clear the entry or show an error.
 */
using System;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IActivationCodeView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler CodeApplied;

        string ActivationCode { get; }
        void ClearActivationCode();

        void ShowErrorMessage(string errorMessage);
    }
}
