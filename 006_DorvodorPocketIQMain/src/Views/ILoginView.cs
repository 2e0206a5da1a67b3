/*
 * Login form with username and password, an ErrorMessage property the caller can write, and a
 * DeviceIsRegistered flag. ForgotPassword and Login carry no payload.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ILoginView : ISmartPart, IPocketView
    {
        event EventHandler ForgotPassword;
        event EventHandler Login;

        bool DeviceIsRegistered { get; set; }

        string Username { get; set; }
        string Password { get; set; }

        string ErrorMessage { get; set; }

    }
}
