/*
 * Drives an account-creation view. The constructor wires the view's events; countries load when
 * the view activates and regions load when a country is picked. The entered passwords and phone
 * number are checked before an account is created. Each account-service call runs on a thread-pool
 * worker and hands its result back through RootWorkItem before the view or dialogs are touched. A
 * successful creation, or a login chosen instead, returns to the previous view and passes the user
 * details to OnAccountCreated when one is set.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class CreateAccountPresenter
    {
        /// <summary>
        /// View_CreateAccount checks this against Password1 only, after it has confirmed that both
        /// password fields match.
        /// </summary>
        public const int MinimumPasswordLength = 8;
        /// <summary>
        /// Digit counts required after every non-digit is stripped, so "(555) 123-4567" has 10
        /// digits and passes; countries other than US and CA get 0, which skips the length check.
        /// </summary>
        private const int PhoneNumberLengthUS = 10;
        private const int PhoneNumberLengthCA = 10;

        public CreateAccountPresenter(ICreateAccountView view)
        {
            // View is assigned before the handlers are attached, because every handler reads its
            // data through View.
            View = view;
            View.Activated += View_Activated;
            View.CountrySelected += View_CountrySelected;
            View.CreateAccount += View_CreateAccount;
            View.Deactivated += View_Deactivated;
            View.Login += View_Login;
        }

        public ICreateAccountView View { get; private set; }

        /// <summary>
        /// Called with the user details after a successful creation or an authenticated login; when
        /// it is null, only the navigation back happens.
        /// </summary>
        public Action<SO_UserDetails> OnAccountCreated { get; set; }

        [ServiceDependency]
        private IAccountServiceWrapper AccountServiceWrapper { get; set; }

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Runs on a thread-pool worker, and state must be the SO_AccountDetail queued by
        /// View_CreateAccount. BeginInvoke posts the completion to the UI side without making the
        /// worker wait for it.
        /// </summary>
        private void CreateAccountThread(object state)
        {
            SO_UserDetails userDetail;

            var accountDetail = (SO_AccountDetail)state;

            var userResponseCode = AccountServiceWrapper.CreateAccount(accountDetail, out userDetail);

            RootWorkItem.BeginInvoke((Action) (() => CreateAccountComplete(userResponseCode, userDetail)));
        }

        /// <summary>
        /// Runs on the UI side. It first hides the busy dialog shown in View_CreateAccount,
        /// whatever the result; on success the message includes the new user's OrgReference.
        /// </summary>
        private void CreateAccountComplete(UserResponseCode userResponseCode, SO_UserDetails userDetail)
        {
            TaskDialogService.Hide();

            if (userResponseCode == UserResponseCode.Success)
            {
                MessageDialogService.Show(
                    String.Format(Strings.UserAccountCreatedSuccessfully, userDetail.OrgReference),
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Information);

                Services.NavigationService.ShowPreviousView();

                if (OnAccountCreated != null)
                    OnAccountCreated(userDetail);
            }
            else
            {
                MessageDialogService.Show(
                    UserResponseCodeLookup.GetMessage(userResponseCode),
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
            }
        }

        /// <summary>
        /// Queued from View_Activated. The catch covers the case where the UI side has been
        /// disposed before the country list can be handed back.
        /// </summary>
        private void GetCountriesThread(object state)
        {
            try
            {
                System.Collections.Generic.List<SO_Country> countries;

                var userResponseCode = AccountServiceWrapper.GetCountries(out countries);

                RootWorkItem.Invoke((Action) (() => GetCountriesComplete(userResponseCode, countries)));
            }
            catch (ObjectDisposedException)
            {
                // no biggie, the application has probably died before we could invoke back to it
            }
        }

        private void GetCountriesComplete(UserResponseCode userResponseCode, System.Collections.Generic.List<SO_Country> countries)
        {
            // Cleared before the result is checked, so the loading state set in View_Activated
            // ends on failure as well as on success.
            View.UpdatingCountries = false;

            if (userResponseCode == UserResponseCode.Success)
                View.ShowCountries(countries);
            else
            {
                MessageDialogService.Show(
                    UserResponseCodeLookup.GetMessage(userResponseCode),
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
            }
        }

        /// <summary>
        /// state is the country captured when the selection was made, so each new selection queues
        /// its own request for that country's regions.
        /// </summary>
        private void GetRegionsThread(object state)
        {
            System.Collections.Generic.List<SO_Region> regions;

            var country = (SO_Country)state;

            var userResponseCode = AccountServiceWrapper.GetRegions(country.CountryCode, out regions);

            RootWorkItem.Invoke((Action) (() => GetRegionsComplete(userResponseCode, regions)));
        }

        private void GetRegionsComplete(UserResponseCode userResponseCode, System.Collections.Generic.List<SO_Region> regions)
        {
            if (userResponseCode == UserResponseCode.Success)
                View.ShowRegions(regions);
            else
            {
                MessageDialogService.Show(
                    UserResponseCodeLookup.GetMessage(userResponseCode),
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);
            }
        }

        /// <summary>
        /// Passed to the login view as its callback, and ends the same way as a successful
        /// creation, but without the success message.
        /// </summary>
        private void OnUserAuthenticated(SO_UserDetails userDetails)
        {
            Services.NavigationService.ShowPreviousView();

            if (OnAccountCreated != null)
                OnAccountCreated(userDetails);
        }

        /// <summary>
        /// A null number fails. Otherwise all non-digits are removed before the length is compared,
        /// so "+1 555 123 4567" keeps 11 digits and fails a 10-digit check.
        /// </summary>
        private static bool ValidatePhoneNumber(string phoneNumber, int expectedNumberOfDigits)
        {
            if (phoneNumber == null)
                return false;

            phoneNumber = Regex.Replace(phoneNumber, "[^0-9]", String.Empty);

            return phoneNumber.Length == expectedNumberOfDigits;
        }

        // events --------------------------------------------------------------

        private void View_Activated(object sender, EventArgs e)
        {
            // Set before the worker is queued, so the view shows a loading state until
            // GetCountriesComplete clears it.
            View.UpdatingCountries = true;

            // watch out, the controllers constructor is invoked under the main thread that creates this view
            // must not block this thread for any longer than necessary or we'll starve both the view and
            // its viewcontroller (main thread)
            ThreadPool.QueueUserWorkItem(GetCountriesThread);
        }

        private void View_Deactivated(object sender, EventArgs e)
        {
        }

        private void View_CountrySelected(object sender, EventArgs e)
        {
            // The old region belonged to the previous country, so it is cleared before the new
            // country's regions arrive.
            View.Region = null;

            View.RegionDescription = View.Country.RegionType;

            ThreadPool.QueueUserWorkItem(GetRegionsThread, View.Country);
        }

        private void View_CreateAccount(object sender, EventArgs e)
        {
            // The checks run in a fixed order: passwords match (ordinal, case-sensitive), password
            // length, phone present, phone digit count. The first check that fails shows its error
            // and stops the method, so no request is sent.
            if (String.Compare(View.Password1, View.Password2, StringComparison.Ordinal) != 0)
            {
                MessageDialogService.Show(
                    Strings.PasswordsDoNotMatch,
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);

                return;
            }

            if (View.Password1.Length < MinimumPasswordLength)
            {
                MessageDialogService.Show(
                    Strings.PasswordTooShort,
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);

                return;
            }

            if (String.IsNullOrEmpty(View.PhoneNumber))
            {
                MessageDialogService.Show(
                    Strings.PhoneNumberMissing,
                    Strings.OwnerInformation,
                    MessageViewButtons.OK,
                    MessageViewType.Error);

                return;
            }

            if (View.Country != null)
            {
                // Only US and CA map to a required length. Any other code gives 0, and so does
                // having no country selected, because the block is skipped; in both cases the
                // digit check does not run.
                var expectedNumberOfDigits = View.Country.CountryCode == "US"
                    ? PhoneNumberLengthUS
                    : View.Country.CountryCode == "CA"
                        ? PhoneNumberLengthCA
                        : 0;

                if (expectedNumberOfDigits > 0 && !ValidatePhoneNumber(View.PhoneNumber, expectedNumberOfDigits))
                {
                    MessageDialogService.Show(
                        string.Format(Strings.PhoneNumberNotRequiredLength, expectedNumberOfDigits),
                        Strings.OwnerInformation,
                        MessageViewButtons.OK,
                        MessageViewType.Error);

                    return;
                }
            }

            // CountryCode and Region are sent as null when nothing is selected, and Password1
            // stands for both fields, since they were shown to match.
            var accountDetail = new SO_AccountDetail
            {
                Address = View.Address1,
                Address2 = View.Address2,
                City = View.City,
                CompanyName = View.CompanyName,
                CountryCode = View.Country != null ? View.Country.CountryCode : null,
                Email = View.Email,
                FullName = View.FullName,
                HasOrgReference = View.HasOrgReference,
                HasOrgReferenceSpecified = true,
                OrgReference = View.OrgReference,
                Password = View.Password1,
                PhoneNumber = View.PhoneNumber,
                PostalCode = View.PostalCode,
                Region = View.Region != null ? View.Region.RegionCode : null,
                Username = View.Username
            };

            // This busy dialog stays up until CreateAccountComplete hides it on the UI side.
            TaskDialogService.Show(Strings.CreatingAccount);

            ThreadPool.QueueUserWorkItem(CreateAccountThread, accountDetail);
        }

        private void View_Login(object sender, EventArgs e)
        {
            NavigationService.ShowLoginView(OnUserAuthenticated);
        }
    }
}
