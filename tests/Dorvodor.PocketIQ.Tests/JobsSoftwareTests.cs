using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Views;
using OpenNETCF.IoC;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The software, licence and registration jobs from Home against the licence store copy
    // and the stand-in server. The device stays registered once the registration (or a test needing it) has registered it;
    // Owner.xml in the program folder is put back as found, so the next start (a new server) asks no migration.
    [Collection("Program")]
    public class JobsSoftwareTests : IDisposable
    {
        private const string User = "fleet.owner";
        private static readonly string OwnerFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Owner.xml");
        private static readonly string OwnerText = File.Exists(OwnerFile) ? File.ReadAllText(OwnerFile) : null;
        private static string registeredMessage;
        private readonly StartedProgram program;
        private readonly string store;

        public JobsSoftwareTests(StartedProgram program)
        {
            this.program = program;
            store = File.ReadAllText(Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE"));
            program.Home();
        }

        // Admin > Update device offers the served OBD II 3.2 (the example application is not entitled) and installs it.
        [Fact]
        public void UpdateDeviceInstallsTheServedUpdate()
        {
            Open("UpdateDevice");
            // The search shows the offered update with its version (a list left from an earlier visit says Installed).
            Assert.True(program.WaitFor(() => Body is SoftwareUpdateView && List(Body, "pocketList1").Items.Cast<PocketListItem>().Any(i => i.SubText == "3.2.0.0"), 30000));
            Assert.Equal(new[] { "Dorvodor OBD II" }, program.Ui(() => Texts(Body, "pocketList1")));
            var view = program.Ui(() => (SoftwareUpdateView)Body);
            program.Ui(() => Click(view, "buttonInstall_Click"));
            Assert.True(program.WaitFor(() => Installed(12000) != null && Installed(12000).Version == new Version(3, 2, 0, 0), 30000));
            Assert.True(program.WaitFor(() => !view.TaskRunning, 30000));
            // The finished row says Installed and Install All is disabled.
            Assert.Equal(Text("Installed"), program.Ui(() => List(view, "pocketList1").Items.Cast<PocketListItem>().Single().SubText));
            Assert.False(program.Ui(() => Field<Control>(view, "buttonInstall").Enabled));
        }

        // Admin > Manage applications > Install applications lists the online applications and installs the chosen one.
        [Fact]
        public void InstallApplicationInstallsTheChosenOne()
        {
            Manage("InstallApplications");
            string item = "Example application (" + Text("Online") + ")";
            Assert.True(program.WaitFor(() => Body is InstallApplicationsView && Texts(Body, "pocketList").Contains(item), 30000));
            program.Ui(() => Select(Body, "pocketList", item));
            program.Ui(() => Post(() => Click(Body, "pocketButtonInstall_Click")));
            Assert.Equal(string.Format(Text("FormatInstallSucceeded"), "Example application"), Answer());
            Assert.NotNull(program.Ui(() => Installed(1)));
        }

        // Manage applications > Activate applications on a registered device: the server refuses the product key.
        [Fact]
        public void ActivateOnlineShowsTheRefusedProductKey()
        {
            Register();
            Manage("ActivateApplications");
            Assert.True(program.WaitFor(() => Body is ProductKeyView));
            program.Ui(() => ((ProductKeyView)Body).ProductKey = "ABCDEFGHJKLMN");
            program.Ui(() => Click(Body, "buttonApply_Click"));
            string refused = DeviceResponseCodeLookup.GetMessage(DeviceResponseCode.ProductKeyNotAccepted);
            Assert.True(program.WaitFor(() => Field<PocketLabel>(Body, "pocketLabelError").Text == refused));
        }

        // Activation typed on the on-screen keyboard in one go: once a box is full, the next keys land in the next box.
        [Fact]
        public void ProductKeyTypedOnTheKeyboardFillsTheBoxesInTurn()
        {
            Register();
            Manage("ActivateApplications");
            Assert.True(program.WaitFor(() => Body is ProductKeyView));
            // The view keeps the key of an earlier visit.
            program.Ui(() => ((ProductKeyView)Body).ProductKey = string.Empty);
            program.Ui(() => TappedControlsTests.Tap(Field<Control>(Body, "textBoxProductKey0"), 10, 10));
            Assert.True(program.WaitFor(() => PocketKeyboard.Visible));
            // The alpha view's top row: q w e r t y u at 72-pixel steps.
            foreach (int key in new[] { 0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5 })
            {
                program.Ui(() => TappedControlsTests.Tap(Application.OpenForms["PocketKeyboardForm"], 36 + 72 * key, 28));
            }

            Assert.Equal(new[] { "QWER", "TYUQW", "ERTY" }, program.Ui(() => new[] { 0, 1, 2 }.Select(i => Field<Control>(Body, "textBoxProductKey" + i).Text).ToArray()));
            // The keyboard's window was made on the program's thread and is disposed there, so the keyboard tests, on
            // their own thread, make a new one.
            program.Ui(() => Application.OpenForms["PocketKeyboardForm"].Dispose());
        }

        // The offline path (taken when the status refresh fails): an unregistered application, a typed code, refused.
        [Fact]
        public void ActivateOfflineRefusesTheTypedCode()
        {
            program.Ui(() => Navigate("ShowActivateApplicationsView"));
            Assert.Contains("OBD II", program.Ui(() => Texts(Body, "pocketList")));
            Assert.DoesNotContain("Dorvodor LMT", program.Ui(() => Texts(Body, "pocketList")));
            program.Ui(() => Select(Body, "pocketList", "OBD II"));
            program.Ui(() => Click(Body, "pocketButtonActivate_Click"));
            Assert.True(program.WaitFor(() => Body is ActivationCodeView));
            program.Ui(() => Field<Control>(Body, "textBoxExActivationCode").Text = "ABCDEFGHJKLMNPQRSTUVWXYZ23");
            program.Ui(() => Click(Body, "buttonApply_Click"));
            Assert.Equal(Text("ActivationFailed"), program.Ui(() => Field<PocketLabel>(Body, "pocketLabelError").Text));
        }

        // Manage applications > Uninstall applications removes the chosen application from the store.
        [Fact]
        public void UninstallRemovesTheChosenApplication()
        {
            Manage("UninstallApplications");
            Assert.True(program.WaitFor(() => Body is UninstallApplicationsView));
            program.Ui(() => Select(Body, "pocketList", "OBD II"));
            program.Ui(() => Post(() => Click(Body, "pocketButtonUninstall_Click")));
            Assert.Equal(Text("UninstallSucceeded"), Answer());
            Assert.Null(program.Ui(() => Installed(12000)));
            Assert.True(program.WaitFor(() => !Texts(Body, "pocketList").Contains("OBD II")));
        }

        // Migrate to URS > Create new account: hardware key, account, nickname, Yes: the server registers the device.
        [Fact]
        public void MigrateRegistersTheDevice()
        {
            Register();
            Assert.Equal(string.Format(Text("DeviceRegisteredToUser"), User), registeredMessage);
            Assert.True(program.Ui(() => Service<IDeviceStatusService>().Registered));
            Assert.Equal("Shop handheld", program.Ui(() => Service<IDeviceStatusService>().DeviceNickname));
        }

        // Create account > Login > Forgot password > Reset > Yes: the server takes the reset.
        [Fact]
        public void ForgotPasswordSendsATemporaryPassword()
        {
            SO_UserDetails details;
            Service<IAccountServiceWrapper>().CreateAccount(new SO_AccountDetail { Username = "forgetful", Password = "password1", FullName = "F", PhoneNumber = "1" }, out details);
            program.Ui(() => Navigate("ShowCreateAccountView", new Action<SO_UserDetails>(d => { })));
            program.Ui(() => Click(Body, "linkLabelLogin_Click"));
            Assert.True(program.WaitFor(() => Body is LoginView));
            program.Ui(() => ((ILoginView)Body).Username = "forgetful");
            program.Ui(() => Click(Body, "linkLabelForgotPassword_Click"));
            Assert.True(program.WaitFor(() => Body is ForgotPasswordView));
            program.Ui(() => Post(() => Click(Body, "pocketButtonResetPassword_Click")));
            Assert.Equal(string.Format(Text("ResetPasswordForUsername"), "forgetful"), Answer());
            Assert.Equal(Text("TemporaryPasswordSent"), Answer());
        }

        // Account details of the registered device show the owner from the server.
        [Fact]
        public void AccountDetailsShowTheOwner()
        {
            Register();
            Assert.True(program.WaitFor(() => Service<IDeviceStatusService>().Owner.Username == User));
            Open("ConfigurePocketIQ");
            Assert.True(program.WaitFor(() => Body is ConfigureView));
            program.Ui(() => Tap(Body, Text("OwnerInformation")));
            Assert.True(program.WaitFor(() => ((IAccountDetailsView)Body).Username == User));
            Assert.Equal("Fleet Owner", program.Ui(() => ((IAccountDetailsView)Body).FullName));
            Assert.Equal("Owner Trucking", program.Ui(() => ((IAccountDetailsView)Body).CompanyName));
        }

        // Admin > About lists the device and the store's applications with their evaluation state.
        [Fact]
        public void AboutListsTheLicences()
        {
            Open("AboutPocketIQ");
            Assert.True(program.WaitFor(() => Body is AboutView && Texts(Body, "pocketList1").Contains("OBD II")));
            Assert.Contains(string.Format(Text("DeviceSerialNumber"), 100234), program.Ui(() => Texts(Body, "pocketList1")));
            string obd = program.Ui(() => List(Body, "pocketList1").Items.Cast<PocketListItem>().First(i => i.Text == "OBD II").SubText);
            Assert.EndsWith(string.Format(Text("UnregisteredMultipleEvaluationsRemaining"), 3), obd);
        }

        public void Dispose()
        {
            if (OwnerText != null)
            {
                File.WriteAllText(OwnerFile, OwnerText);
            }
            else
            {
                File.Delete(OwnerFile);
            }

            File.WriteAllText(Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE"), store);
            program.Ui(() => Service<IActivationCodeManagerService>().UpdateInstalledApplicationsCache());
            program.Home();
        }

        // Registration through the program, once: Migrate to URS > Create new account > hardware product key > account > nickname > Yes.
        private void Register()
        {
            if (registeredMessage != null)
            {
                return;
            }

            program.Ui(() => Navigate("ShowMigrateToUrsView"));
            program.Ui(() => Click(Body, "pocketButtonCreateNewAccount_Click"));
            Assert.True(program.WaitFor(() => Body is HardwareProductKeyView));
            program.Ui(() => ((HardwareProductKeyView)Body).ProductKey = "23456789ABCDE");
            program.Ui(() => Click(Body, "buttonApply_Click"));
            Assert.True(program.WaitFor(() => Body is CreateAccountView));
            program.Ui(() =>
            {
                var view = (ICreateAccountView)Body;
                view.Username = User;
                view.Password1 = view.Password2 = "password1";
                view.FullName = "Fleet Owner";
                view.CompanyName = "Owner Trucking";
                view.PhoneNumber = "5551234567";
                Post(() => Click(Body, "buttonCreateAccount_Click"));
            });
            Assert.StartsWith(string.Format(Text("UserAccountCreatedSuccessfully"), ""), Answer());
            Assert.True(program.WaitFor(() => Body is DeviceNicknameView));
            program.Ui(() => ((DeviceNicknameView)Body).DeviceNickname = "Shop handheld");
            program.Ui(() => Post(() => Click(Body, "pocketButtonNext_Click")));
            Assert.Equal(string.Format(Text("RegisterDeviceToUser"), User), Answer());
            registeredMessage = Answer();
        }

        private static Control Body
        {
            get { return (Control)CommonWorkspaces.Body.ActiveSmartPart; }
        }

        // Home > Admin > the item named by the Strings key.
        private void Open(string item)
        {
            program.Home();
            program.Ui(() => Tap(Body, Text("Admin")));
            Assert.True(program.WaitFor(() => Body is AdminView));
            program.Ui(() => Tap(Body, Text(item)));
        }

        // Home > Admin > Manage applications > the item named by the Strings key.
        private void Manage(string item)
        {
            Open("ManageApplications");
            Assert.True(program.WaitFor(() => Body is ManageApplicationsView && !(Body is AdminView)));
            program.Ui(() => Tap(Body, Text(item)));
        }

        // Waits for the program's message dialog, answers it with its first button (OK/Yes) and returns its text.
        private string Answer()
        {
            MessageDialog dialog = null;
            Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault(f => f.Visible)) != null, 30000), "no message shown");
            string message = program.Ui(() => dialog.Message);
            program.Ui(() => Post(() => Click(dialog, "pocketButton1_Click")));
            Assert.True(program.WaitFor(() => !dialog.Visible));
            return message;
        }

        private void Post(Action action)
        {
            program.MainForm.BeginInvoke(action);
        }

        private static T Service<T>()
        {
            return RootWorkItem.Services.Get<T>();
        }

        private static VehicleApplication Installed(int id)
        {
            return ActivationCodeManager.GetInstalledApplications().FirstOrDefault(a => a.ApplicationId == id);
        }

        // NavigationService is internal to the program: its Show...View methods by name. Only for the screens no tap
        // reaches in the shared started program: the migration prompt (asked at most once, on the first status refresh
        // after the start), the account creation behind it (only while the device is unregistered) and the offline
        // activation list (only when a status refresh failed, and nothing a user taps refreshes a status that succeeded).
        private static void Navigate(string method, params object[] arguments)
        {
            Type navigation = typeof(Dorvodor.PocketIQ.Main.MainForm).Assembly.GetType("Dorvodor.PocketIQ.Main.Services.NavigationService");
            navigation.GetMethods().First(m => m.Name == method && m.GetParameters().Length == arguments.Length).Invoke(null, arguments);
        }

        private static string Text(string key)
        {
            Type strings = typeof(Dorvodor.PocketIQ.Main.MainForm).Assembly.GetType("Dorvodor.PocketIQ.Main.Strings");
            return (string)strings.GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        private static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }

            throw new MissingFieldException(target.GetType().Name, name);
        }

        // Runs a view's control handler (a button press) by its name.
        private static void Click(object target, string handler)
        {
            MethodInfo method = null;
            for (Type type = target.GetType(); method == null; type = type.BaseType)
            {
                method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            }

            method.Invoke(target, new object[] { target, EventArgs.Empty });
        }

        private static PocketList List(Control view, string name)
        {
            return Field<PocketList>(view, name);
        }

        private static string[] Texts(Control view, string name)
        {
            return List(view, name).Items.Cast<PocketListItem>().Select(i => i.Text).ToArray();
        }

        private static void Select(Control view, string name, string text)
        {
            PocketList list = List(view, name);
            list.SelectedItem = list.Items.Cast<PocketListItem>().First(i => i.Text == text);
        }

        // A tap on the menu item with this text.
        private static void Tap(Control view, string text)
        {
            Select(view, "pocketList1", text);
            typeof(TouchList).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(List(view, "pocketList1"), new object[] { EventArgs.Empty });
        }
    }
}
