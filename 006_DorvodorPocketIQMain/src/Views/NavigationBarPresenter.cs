/*
 * Keeps a navigation bar view's Back and Home enabled state in step with the keypad service while
 * the view is active. Activation subscribes to the service's change events and copies the current
 * values. Deactivation unsubscribes. Each change is applied to the view through
 * RootWorkItem.Invoke.
 */
using System;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Infrastructure.Services;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Application Toolbar bar presenter (MVP)
    /// </summary>
    internal class NavigationBarPresenter
    {
        public readonly INavigationBarView View;

        /// <summary>
        /// Injected by the IoC container and used without a null check, so it must be set before
        /// the view is first activated.
        /// </summary>
        [ServiceDependency]
        private IKeypadService KeypadService { get; set; }

        /// <summary>
        /// Default constructor (sets the view)
        /// </summary>
        /// <param name="view"></param>
        public NavigationBarPresenter(INavigationBarView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
        }

        #region Event Handlers

        private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            // Each activation adds one handler per event and each deactivation removes it, so an
            // activation without a matching deactivation leaves duplicate handlers.
            KeypadService.BackEnabledChanged += KeypadService_BackEnabledChanged;
            KeypadService.HomeEnabledChanged += KeypadService_HomeEnabledChanged;
            // Copying the current values brings the view up to date with changes made while it was
            // inactive, when no handler was attached.
            View.BackEnabled = KeypadService.BackEnabled;
            View.HomeEnabled = KeypadService.HomeEnabled;
        }

        private void View_Deactivated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
        {
            KeypadService.BackEnabledChanged -= KeypadService_BackEnabledChanged;
            KeypadService.HomeEnabledChanged -= KeypadService_HomeEnabledChanged;
        }

        private void KeypadService_BackEnabledChanged(object sender, GenericEventArgs<bool> e)
        {
            RootWorkItem.Invoke(new Action(() => View.BackEnabled = e.Value));
        }

        private void KeypadService_HomeEnabledChanged(object sender, GenericEventArgs<bool> e)
        {
            RootWorkItem.Invoke(new Action(() => View.HomeEnabled = e.Value));
        }

        #endregion
    }
}
