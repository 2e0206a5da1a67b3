/*
 * Connects a proxy settings view to the stored proxy settings. When the view is activated, the
 * stored proxy is read and shown. When the view reports a confirmed proxy, its address and any
 * NetworkCredential are copied into PocketIQProxy, saved, and applied through RebexHttps. Control
 * then returns to the view that was shown before.
 */
using System.Net;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using OpenNETCF.Net;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class ConfigureProxyPresenter
    {
        public ConfigureProxyPresenter(IConfigureProxyView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ProxyConfigured += View_ProxyConfigured;
        }

        public IConfigureProxyView View { get; private set; }

        private void UpdateProxySettings(WebProxy proxy)
        {
            // A null proxy means no proxy, so every stored field is cleared and authentication is
            // switched off.
            if (proxy == null)
            {
                PocketIQProxy.Address = null;
                PocketIQProxy.Domain = null;
                PocketIQProxy.Password = null;
                PocketIQProxy.RequiresAuthentication = false;
                PocketIQProxy.Username = null;
            }
            else
            {
                PocketIQProxy.Address = proxy.Address;

                // Only a NetworkCredential counts as authentication. A missing credential or one
                // of any other type clears the stored username, password and domain.
                var credential = proxy.Credentials as NetworkCredential;
                if (credential != null)
                {
                    PocketIQProxy.RequiresAuthentication = true;
                    PocketIQProxy.Username = credential.UserName;
                    PocketIQProxy.Password = credential.Password;
                    PocketIQProxy.Domain = credential.Domain;
                }
                else
                {
                    PocketIQProxy.RequiresAuthentication = false;
                    PocketIQProxy.Username = null;
                    PocketIQProxy.Password = null;
                    PocketIQProxy.Domain = null;
                }
            }

            // Every path ends in Save and in the program's web requests taking the proxy, so the
            // stored settings always match the last confirmed view.
            PocketIQProxy.Save();
            // If GetProxy yields null, an empty WebProxy is passed instead of null.
            RebexHttps.SetProxy(PocketIQProxy.GetProxy() ?? new WebProxy());
        }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            var proxy = PocketIQProxy.GetProxy();
            View.DisplayProxy(proxy);
        }

        private void View_ProxyConfigured(object sender, GenericEventArgs<WebProxy> e)
        {
            // Settings are saved and applied before navigating back to View.PreviousView.
            UpdateProxySettings(e.Value);
            CommonWorkspaces.Body.Show(View.PreviousView);
        }
    }
}
