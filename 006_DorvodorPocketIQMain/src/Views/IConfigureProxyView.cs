/*
 * Takes a System.Net WebProxy in through DisplayProxy and hands the edited proxy back as the
 * payload of ProxyConfigured.
 */
using System;
using System.Net;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IConfigureProxyView : ISmartPart, IPocketView
    {
        event EventHandler<GenericEventArgs<WebProxy>> ProxyConfigured;

        void DisplayProxy(WebProxy proxy);
    }
}
