/*
 * Back and Home controls. Each has a click event and an enabled flag, so either one can be
 * disabled on its own.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface INavigationBarView : ISmartPart, IPocketView
    {
        event EventHandler BackClicked;
        event EventHandler HomeClicked;

        bool BackEnabled { get; set; }
        bool HomeEnabled { get; set; }

    }
}
