/*
 * Takes the device through registration to a user account. Start asks for a hardware product key
 * if none is stored, then makes sure device status is current, refreshing it in the background
 * behind a progress dialog if needed. An already registered device goes straight to completion.
 * Otherwise the create-account and nickname views are shown in turn, the user confirms, and
 * registration runs on a pool thread. Two flags record which views were pushed so Exit can pop
 * exactly those, and completion reports the result and then calls the caller's callback.
 */
using System;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Workflows
{
    class RegisterDeviceWorkflow : Workflow
    {
        [ServiceDependency]
        private IActivationCodeManagerService ActivationCodeManagerService { get; set; }

        [ServiceDependency]
        private IDeviceStatusService DeviceStatusService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        private ISoftwareRegistrationService SoftwareRegistrationService { get; set; }

        [ServiceDependency]
        private ISoftwareUpdateService SoftwareUpdateService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// These flags tell Exit how many views this run pushed, and Start resets both so a reused
        /// instance begins clean.
        /// </summary>
        private bool createAccountShown = false;
        private bool nicknameShown = false;
        private SO_UserDetails userDetails;
        private Action onSuccessAction;
        private string deviceNickname;

        /// <summary>
        /// When status is already current, the flow continues synchronously. Otherwise the handler
        /// is subscribed before Refresh, so a completion raised during the call is not missed.
        /// </summary>
        private void GetDeviceStatus()
        {
            if (DeviceStatusService.RefreshState == Infrastructure.Entities.RefreshState.Current)
            {
                OnGetDeviceStatusSuccess();
            }
            else
            {
                TaskDialogService.Show(Strings.GettingDeviceStatus);
                DeviceStatusService.DeviceStatusRefreshed += DeviceStatusService_DeviceStatusRefreshed;
                DeviceStatusService.Refresh();
            }
        }

        public void Start(Action onSuccess)
        {
            base.Start();

            onSuccessAction = onSuccess;

            createAccountShown = false;
            nicknameShown = false;

            // A null or empty stored key means the key view is shown first, and its callback
            // resumes at the status check.
            if (string.IsNullOrEmpty(ActivationCodeManagerService.DeviceProductKey))
            {
                NavigationService.ShowHardwareProductKeyView(OnHardwareProductKeyApplied);
            }
            else
            {
                GetDeviceStatus();
            }
        }

        private void OnHardwareProductKeyApplied(string productKey)
        {
            ActivationCodeManagerService.DeviceProductKey = productKey;

            GetDeviceStatus();
        }

        private void DeviceStatusService_DeviceStatusRefreshed(object sender, EventArgs e)
        {
            // Unsubscribing at once means the handler runs once per refresh, and a later Start
            // does not leave a second copy attached.
            DeviceStatusService.DeviceStatusRefreshed -= DeviceStatusService_DeviceStatusRefreshed;

            // The rest runs through RootWorkItem.Invoke. The state is read again there, and
            // anything other than Current is treated as failure, with LastResponse used to pick
            // the message.
            RootWorkItem.Invoke(new Action(() =>
                                               {
                                                   TaskDialogService.Hide();

                                                   if (DeviceStatusService.RefreshState ==
                                                       Infrastructure.Entities.RefreshState.Current)
                                                   {
                                                       OnGetDeviceStatusSuccess();
                                                   }
                                                   else
                                                   {
                                                       OnGetDeviceStatusFailure(DeviceStatusService.LastResponse);
                                                   }
                                               }));
        }

        private void OnGetDeviceStatusFailure(DeviceResponseCode response)
        {
            MessageDialogService.Show(DeviceResponseCodeLookup.GetMessage(response), Strings.RegisterDevice,
                                      MessageViewButtons.OK, MessageViewType.Error);
        }

        private void OnGetDeviceStatusSuccess()
        {
            // A registered device skips account and nickname entry. OwnerId becomes the name in
            // the success message, and with both flags false, Exit pops nothing.
            if (DeviceStatusService.Registered)
            {
                RegisterDeviceComplete(RegistrationResponseCode.Success, DeviceStatusService.OwnerId);
            }
            else
            {
                createAccountShown = true;

                NavigationService.ShowCreateAccountView(OnAccountCreated);
            }
        }

        private void OnAccountCreated(SO_UserDetails userDetails)
        {
            this.userDetails = userDetails;

            EnterDeviceNickname();
        }

        private void EnterDeviceNickname()
        {
            nicknameShown = true;

            NavigationService.ShowDeviceNicknameView(OnDeviceNicknameEntered);
        }

        private void OnDeviceNicknameEntered(string deviceNickname)
        {
            this.deviceNickname = deviceNickname;

            // The dialog's result decides the path. Yes registers with the stored user and
            // nickname, while No unwinds the nickname and create-account views through Exit.
            if (MessageDialogService.Show(string.Format(Strings.RegisterDeviceToUser, userDetails.Username),
                                          Strings.RegisterDevice, MessageViewButtons.YesNo, MessageViewType.Question) ==
                MessageViewResult.Yes)
            {
                RegisterDevice(userDetails, this.deviceNickname);
            }
            else
            {
                Exit();
            }
        }

        private void RegisterDevice(SO_UserDetails userDetails, string deviceNickname)
        {
            // Franchise is always null here, so RegisterDeviceThread sends a null franchise id.
            var rdi = new RegisterDeviceInformation(userDetails, null, deviceNickname);

            TaskDialogService.Show(Strings.RegisteringDevice);

            // The registration call runs on a pool thread while the progress dialog stays up, and
            // RegisterDeviceThread reports back through RootWorkItem.Invoke.
            System.Threading.ThreadPool.QueueUserWorkItem(RegisterDeviceThread, rdi);
        }

        private void RegisterDeviceComplete(RegistrationResponseCode registrationResponseCode, string username)
        {
            TaskDialogService.Hide();

            // Only RegistrationResponseCode.Success counts as success; any other code is shown as
            // an error message from RegistrationResponseCodeLookup.
            var success = registrationResponseCode == RegistrationResponseCode.Success;

            if (success)
            {
                // After a new or confirmed registration, the software update and registration
                // services are refreshed.
                SoftwareUpdateService.Refresh(false);
                SoftwareRegistrationService.Refresh();
            }

            MessageDialogService.Show(
                success
                    ? string.Format(Strings.DeviceRegisteredToUser, username)
                    : RegistrationResponseCodeLookup.GetMessage(registrationResponseCode),
                Strings.RegisterDevice,
                MessageViewButtons.OK,
                success ? MessageViewType.Information : MessageViewType.Error);

            Exit();

            // The callback runs only after success, once the views are unwound.
            if (success && onSuccessAction != null)
            {
                onSuccessAction();
            }
        }

        private void RegisterDeviceThread(object state)
        {
            // rdi carries the user, franchise and nickname to this thread, because
            // QueueUserWorkItem passes a single state object.
            var rdi = (RegisterDeviceInformation)state;

            var response = DeviceStatusService.RegisterDevice(rdi.UserDetails.OrgReference,
                                              rdi.UserDetails.Username, rdi.Franchise != null ? rdi.Franchise.FranchiseId : null,
                                              rdi.DeviceNickname);

            RootWorkItem.Invoke(new Action(() => RegisterDeviceComplete(response, rdi.UserDetails.Username)));
        }

        private void Exit()
        {
            // Views are popped in reverse push order, nickname view first and then create-account
            // view. For example, both flags set gives two ShowPreviousView calls, and an already
            // registered device gives none.
            if (nicknameShown)
            {
                NavigationService.ShowPreviousView();
            }

            if (createAccountShown)
            {
                NavigationService.ShowPreviousView();
            }
        }

        class RegisterDeviceInformation
        {
            public RegisterDeviceInformation(SO_UserDetails userDetails, Franchise franchise, string deviceNickname)
            {
                UserDetails = userDetails;
                Franchise = franchise;
                DeviceNickname = deviceNickname;
            }

            public SO_UserDetails UserDetails { get; set; }

            public Franchise Franchise { get; set; }

            public string DeviceNickname { get; set; }
        }
    }
}
