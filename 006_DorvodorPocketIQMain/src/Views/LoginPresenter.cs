/*
 * Drives a login screen: the constructor subscribes to the view's Activated, ForgotPassword and
 * Login events, and the handlers fill or read the view's fields. On login it shows a busy message,
 * copies the typed username and password into a Credentials object and authenticates on a
 * thread-pool thread. The result is passed back through RootWorkItem.Invoke, where the busy
 * message is hidden and either OnUserAuthenticated is called or an error message is shown. The two
 * injected services are read only inside the handlers, so they must be set before the view raises
 * Activated or Login.
 */
using System;
using System.Windows.Forms;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Threading;

namespace Dorvodor.PocketIQ.Main.Views
{
    class LoginPresenter
    {
        private const int BusyMessageMinimumDuration = 1000;

        [ServiceDependency]
        private IAccountServiceWrapper AccountServiceWrapper { get; set; }

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        public LoginPresenter(ILoginView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ForgotPassword += View_ForgotPassword;
            View.Login += View_Login;
        }

        public ILoginView View { get; private set; }
        public Action<SO_UserDetails> OnUserAuthenticated { get; set; }

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Each activation clears the password and error text and prefills the username with
            // the device owner id, so input from an earlier attempt does not carry over.
            View.DeviceIsRegistered = DeviceStatusService.Registered;
            View.ErrorMessage = string.Empty;
            View.Password = string.Empty;
            View.Username = DeviceStatusService.OwnerId;
        }

        private void View_ForgotPassword(object sender, EventArgs e)
        {
            NavigationService.ShowForgotPasswordView(View.Username);
        }

        private void View_Login(object sender, EventArgs e)
        {
            View.ShowBusyMessage(Strings.AuthenticatingUser, BusyMessageMinimumDuration);

            // Both strings are read from the view here, on the calling thread, so the pool thread
            // never touches the view.
            var credentials = new Credentials(View.Username, View.Password);
            ThreadPool.QueueUserWorkItem(AuthenticateUserThread, credentials);
        }

        private void AuthenticateUserThread(object state)
        {
            var credentials = (Credentials)state;
            SO_UserDetails userDetails;

            var response = AccountServiceWrapper.AuthenticateUser(credentials.Username, credentials.Password, out userDetails);

            // The view is updated through RootWorkItem.Invoke rather than directly from the pool
            // thread.
            RootWorkItem.Invoke(new Action(() => AuthenticateUserComplete(response, userDetails)));
        }

        private void AuthenticateUserComplete(UserResponseCode response, SO_UserDetails userDetails)
        {
            View.HideBusyMessage();

            // Only UserRetrieved counts as success; any other code is turned into a message by
            // UserResponseCodeLookup, and the callback is not called.
            switch (response)
            {
                case UserResponseCode.UserRetrieved:
                    View.ErrorMessage = string.Empty;

                    // The callback is optional; with none set, a successful login only clears the
                    // error text.
                    if (OnUserAuthenticated != null)
                        OnUserAuthenticated(userDetails);

                    break;

                default:
                    View.ErrorMessage = UserResponseCodeLookup.GetMessage(response);
                    break;
            }
        }

        /// <summary>
        /// Bundles the username and password because QueueUserWorkItem passes a single state
        /// object.
        /// </summary>
        private class Credentials
        {
            public Credentials(string username, string password)
            {
                Username = username;
                Password = password;
            }

            public string Username { get; set; }
            public string Password { get; set; }
        }
    }
}
