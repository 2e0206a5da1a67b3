/*
 * Handles the migration prompt's two choices. Creating an account starts the device-registration
 * workflow and returns to the previous view only when OnDeviceRegistered is called back.
 * Remind-me-later records the current time in settings and returns at once.
 */
using System;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Main.Services;


namespace Dorvodor.PocketIQ.Main.Views
{
    internal class MigrateToUrsPresenter
    {
        public MigrateToUrsPresenter(IMigrateToUrsView view)
        {
            this.View = view;

            View.CreateNewAccount += View_CreateNewAccount;
            View.RemindMeLater += View_RemindMeLater;
        }

        public IMigrateToUrsView View { get; private set; }


        private void OnDeviceRegistered()
        {
            NavigationService.ShowPreviousView();
        }


        private void View_CreateNewAccount(object sender, EventArgs e)
        {
            NavigationService.StartRegisterDeviceWorkflow(OnDeviceRegistered);
        }


        private void View_RemindMeLater(object sender, EventArgs e)
        {
            // Settings are saved before navigating away so the recorded time is kept.
            Settings.MigrateToUrsDisplayedDateTime = DateTime.Now;
            Settings.Save();
            NavigationService.ShowPreviousView();
        }
    }
}
