/*
 * A single Username field. ResetPassword signals that it can be read and a reset started.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IForgotPasswordView : ISmartPart, IPocketView
    {
        event EventHandler ResetPassword;

        string Username { get; set; }

    }
}
