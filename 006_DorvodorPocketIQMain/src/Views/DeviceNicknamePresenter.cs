/*
 * Connects a nickname-entry view to the rest of the application. When the view is activated, it
 * copies the product ID from the injected activation-code service into the view. When a nickname
 * is entered, it passes the view's nickname to the caller's callback.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class DeviceNicknamePresenter
    {
        public DeviceNicknamePresenter(IDeviceNicknameView view)
        {
            this.View = view;
            View.Activated += View_Activated;
            View.DeviceNicknameEntered += View_DeviceNicknameEntered;
        }

        public IDeviceNicknameView View { get; private set; }

        /// <summary>
        /// The IoC container fills this property. Activation reads it, so it must be injected
        /// before the view is first activated.
        /// </summary>
        [OpenNETCF.IoC.ServiceDependency]
        Infrastructure.Services.IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        public Action<string> OnDeviceNicknameEntered { get; set; }

        void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            View.ProductId = ActivationCodeManagerService.ProductId;
        }

        void View_DeviceNicknameEntered(object sender, EventArgs e)
        {
            // The callback is optional; if no one has set it, an entered nickname is silently
            // ignored.
            if (OnDeviceNicknameEntered != null)
            {
                OnDeviceNicknameEntered(View.DeviceNickname);
            }
        }
    }
}
