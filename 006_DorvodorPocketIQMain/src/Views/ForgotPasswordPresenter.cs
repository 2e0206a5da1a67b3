/*
 * Drives a password-reset screen: it copies a preset Username into the view on activation, asks
 * the user to confirm, then runs the reset on the thread pool while a progress dialog shows. Two
 * independent work items are queued. One shows the task dialog. The other calls the account
 * service and hands the result to ResetPasswordComplete, both through RootWorkItem.BeginInvoke.
 */
using System;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class ForgotPasswordPresenter
    {
        public ForgotPasswordPresenter(IForgotPasswordView view)
        {

            View = view;
            // Username must be assigned before the view activates for it to appear in the view.
            View.Activated += View_Activated;

            View.ResetPassword += View_ResetPassword;
        }

        public IForgotPasswordView View { get; private set; }

        public string Username { get; set; }

        /// <summary>
        /// These are filled by the IoC container via ServiceDependency; nothing in this class
        /// assigns them.
        /// </summary>
        [ServiceDependency]
        private IAccountServiceWrapper AccountServiceWrapper { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            View.Username = Username;
        }

        void View_ResetPassword(object sender, EventArgs e)
        {
            // An empty username is ignored rather than prompting the user.
            if (string.IsNullOrEmpty(View.Username))
            {
                return;
            }

            if (MessageDialogService.Show(string.Format(Strings.ResetPasswordForUsername, View.Username), Strings.ResetPassword, MessageViewButtons.YesNo, MessageViewType.Question) == MessageViewResult.Yes)
            {
                // The two work items are not ordered against each other. The 100 ms pause here and
                // the 2000 ms pause in ResetPasswordThread only make it likely that the dialog is
                // shown before completion hides it.
                ThreadPool.QueueUserWorkItem(ShowTaskDialogThread, Strings.ResettingPassword);
                ThreadPool.QueueUserWorkItem(ResetPasswordThread, View.Username);
            }
        }

        void ShowTaskDialogThread(object state)
        {
            string text = state as string;
            Thread.Sleep(100);

            RootWorkItem.BeginInvoke(new Action(
                () =>
                {
                    TaskDialogService.Show(text);
                }));
        }

        void ResetPasswordThread(object state)
        {
            string username = state as string;

            UserResponseCode userResponseCode = AccountServiceWrapper.ResetPassword(username);
            // The pause comes after the service call returns, so completion is posted at least
            // 2000 ms after the reset finishes.
            Thread.Sleep(2000);
            
            RootWorkItem.BeginInvoke(new Action(
                () =>
                {
                    ResetPasswordComplete(userResponseCode);
                }));
        }

        void ResetPasswordComplete(UserResponseCode userResponseCode)
        {
            // Runs for every result code, so the progress dialog is dismissed on failure too.
            TaskDialogService.Hide();

            switch (userResponseCode)
            {
                case UserResponseCode.ERROR_SUCCESS:
                    MessageDialogService.Show(Strings.TemporaryPasswordSent, Strings.ResetPassword, MessageViewButtons.OK, MessageViewType.Information);

                    // return to previous screen
                    NavigationService.ShowPreviousView();
                    break;

                default:
                    // Any code other than ERROR_SUCCESS is turned into text by
                    // UserResponseCodeLookup, and the screen stays open.
                    MessageDialogService.Show(UserResponseCodeLookup.GetMessage(userResponseCode), Strings.ResetPassword, MessageViewButtons.OK, MessageViewType.Error);
                    break;
            }
        }
    }
}
