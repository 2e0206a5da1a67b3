/*
 * Drives the calibration editors of the Generic plug-in end to end. Each test sends an editor
 * number and an init message through Generic.ParseMessage, works the real controls of the view
 * shown in the test's own "workspace:Body", and checks what reached the dialog services and the
 * module's reply queue. The constructor swaps the root work item's dialog services and body
 * workspace for recording ones and starts a running test on a module built from an XML vehicle.
 * Dispose puts the previous services and workspace back. The editor choice must come before the
 * init message, as GenericNeedsACalibrationMessageAndAKnownEditor shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.PocketIQ.Tests
{
    // The calibration editors as Generic (the plug-in) joins them: the module's messages go in
    // through Generic.ParseMessage, the user works the real view, and the replies are read from
    // the stand-in module of a running test (a script that only waits, so nothing consumes them).
    [Collection("RootWorkItem")]
    public class CalibrationPresenterTests : IDisposable
    {
        /// <summary>
        /// The "hold" script only pauses for 600000 ms, so the module's replies stay queued where
        /// Sent can read them. Datapoint 10, with value 105, is the one the editors show and write.
        /// </summary>
        private const string Vehicle = "<Vehicle Ignition=\"on\"><Script Name=\"hold\" SetValue=\"TEST_MESSAGE_SET_VALUE ScriptCalibrationWriteStruct\"><Pause Milliseconds=\"600000\" /></Script>"
            + "<Module EcuLongName=\"Engine\" Protocol=\"J1939\" EcuId=\"0\" ModuleId=\"5\"><Datapoint Id=\"10\" Description=\"Road Speed Limit\" Value=\"105\" Writable=\"true\" Script=\"hold\" /></Module></Vehicle>";

        /// <summary>
        /// One object stands in for both dialog services, so message boxes and the busy indicator
        /// are recorded instead of shown.
        /// </summary>
        private readonly Dialogs dialogs = new Dialogs();
        private readonly DeckWorkspace body = new DeckWorkspace();
        /// <summary>
        /// Field initializers run before the constructor body, so these fields hold the services
        /// and workspace that were registered before the constructor replaces them.
        /// </summary>
        private readonly IMessageDialogService oldMessages = RootWorkItem.Services.Get<IMessageDialogService>();
        private readonly ITaskDialogService oldTasks = RootWorkItem.Services.Get<ITaskDialogService>();
        private readonly IWorkspace oldBody = RootWorkItem.Workspaces.Get("workspace:Body");
        /// <summary>
        /// Two temporary files, both deleted in Dispose: the vehicle XML and the licence store.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        private readonly string store = Path.GetTempFileName();
        private readonly XvdsClient client;
        private readonly Module module;
        private readonly Generic.Generic generic;

        public CalibrationPresenterTests()
        {
            RootWorkItem.Services.Add<IMessageDialogService>(dialogs);
            RootWorkItem.Services.Add<ITaskDialogService>(dialogs);
            // CreateControl gives the workspace a window handle before the first view is added to
            // it.
            body.Size = new System.Drawing.Size(720, 1100);
            body.CreateControl();
            RootWorkItem.Workspaces.Add(body, "workspace:Body");

            File.WriteAllText(file, Vehicle);
            // The variable is set only while XvdsClient is created and is then restored, so later
            // code sees the old value; restoring null removes the variable again.
            string oldFile = Environment.GetEnvironmentVariable("DORVODOR_VEHICLE_FILE");
            Environment.SetEnvironmentVariable("DORVODOR_VEHICLE_FILE", file);
            client = new XvdsClient();
            Environment.SetEnvironmentVariable("DORVODOR_VEHICLE_FILE", oldFile);
            module = client.CreateModule(new AutoIdItem { EcuLongName = "Engine", Protocol = Protocol.J1939, EcuId = 0, ModuleId = 5, UsageCountModuleId = 12001 });
            // The vehicle interface registers the module for its application in the licence store: an evaluation with uses left.
            File.WriteAllText(store, "<Licences><Application Id=\"12001\" ModuleId=\"5\" Status=\"NotRegistered\" MaxUsageCount=\"5\" /></Licences>");
            // The licence store gets the same treatment, set only around Register.
            string oldStore = Environment.GetEnvironmentVariable("DORVODOR_LICENCE_STORE");
            Environment.SetEnvironmentVariable("DORVODOR_LICENCE_STORE", store);
            Assert.True(module.Register());
            Environment.SetEnvironmentVariable("DORVODOR_LICENCE_STORE", oldStore);
            // The test setup depends on this exact result, HostSignallingNotSupported, rather than
            // on success.
            Assert.Equal(XvdsResult.HostSignallingNotSupported, module.RunVehicleAppCommand(VehicleAppCommand.StartApp, new StringBuilder("10")));
            // Each test gets a fresh plug-in bound to this module.
            generic = new Generic.Generic { Module = module };
        }

        public void Dispose()
        {
            generic.Dispose();
            client.Dispose();
            body.Dispose();
            File.Delete(file);
            File.Delete(store);
            // Restore removes the test's dialogs and re-adds the earlier service only if there was
            // one.
            Restore(oldMessages);
            Restore(oldTasks);
            // Re-adding under the same name puts the previous body workspace back.
            RootWorkItem.Workspaces.Add(oldBody, "workspace:Body");
        }

        [Fact]
        public void NumericValueOutsideTheRangeIsRefusedAndOneInsideIsWritten()
        {
            // Editor 3 is the numeric editor. The init message carries a unit and bounds, which
            // labelRange shows as "40 - 130 km/h".
            Start(3, "201§0§10§0§0§0§km/h§40§130§0§0");
            Assert.Equal("40 - 130 km/h", Find<Label>("labelRange").Text);

            // 39 and 131 lie one below and one above the bounds. Each click is refused with the
            // out-of-range message, logged with its buttons and type after the bars, and nothing
            // is sent.
            foreach (string value in new[] { "39", "131" })
            {
                Find<TextBox>("textBoxNewValue").Text = value;
                Find<PocketButton>("pocketButtonOk").PerformClick();
            }
            Assert.Equal(new[] { "The entered value is out of range.|0|16", "The entered value is out of range.|0|16" }, dialogs.Shown);
            Assert.Empty(Sent());

            Find<TextBox>("textBoxNewValue").Text = "130";
            Find<PocketButton>("pocketButtonOk").PerformClick();
            // 130, the upper bound itself, is accepted. It goes out as reply 310 with the value,
            // and the busy text stays up until the module answers.
            Assert.Equal(new[] { "310§130§" }, Sent());
            Assert.Equal("Updating New Value", dialogs.Busy);

            // Message 206 from the module ends the wait: the busy indicator hides and reply 311
            // follows.
            generic.ParseMessage("206");
            Assert.Null(dialogs.Busy);
            Assert.Equal(new[] { "310§130§", "311" }, Sent());
        }

        [Fact]
        public void HexNumericValueIsReadAsHexAndSentAsNumber()
        {
            // This init message makes the editor work in hex, so the bounds 0 and 255 show as "0 -
            // FF".
            Start(3, "201§0§10§1§0§0§§0§255§0§0§1");
            Assert.Equal("0 - FF", Find<Label>("labelRange").Text);

            // "100" read as hex is 256, which is above 255, so it is refused; that is the single
            // dialog. "ff" is 255 and is sent in decimal as "310§255§".
            Find<TextBox>("textBoxNewValue").Text = "100";
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Find<TextBox>("textBoxNewValue").Text = "ff";
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Assert.Single(dialogs.Shown);
            Assert.Equal(new[] { "310§255§" }, Sent());
        }

        [Fact]
        public void NumericWriteWaitsForTheConfirmation()
        {
            // The init message ends with a confirmation question. Answering No sends nothing and
            // leaves the editor open, so the second click asks again, and Yes sends 90.
            Start(3, "201§0§10§0§0§0§km/h§40§130§0§1§Change the limit?");
            Find<TextBox>("textBoxNewValue").Text = "90";
            dialogs.Answer = MessageViewResult.No;
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Assert.Empty(Sent());

            dialogs.Answer = MessageViewResult.Yes;
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Assert.Equal(new[] { "Change the limit?|4|32", "Change the limit?|4|32" }, dialogs.Shown);
            Assert.Equal(new[] { "310§90§" }, Sent());
        }

        [Fact]
        public void EnumListsTheChoicesWithoutNotAvailableAndWritesTheChosenId()
        {
            // Three id/text pairs follow the count 3: 1 Off, 2 NA, 3 On. NA is left out of the
            // list, so index 1 is On, and reply 312 carries datapoint 10 and id 3.
            Start(2, "201§0§10§0§3§1§Off§2§NA§3§On§0§0");
            PocketComboBox values = Find<PocketComboBox>("pocketComboBoxValues");
            Assert.Equal(new[] { "Off", "On" }, values.Items.Select(i => i.Text));

            values.SelectedIndex = 1;
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Assert.Equal(new[] { "312§10§3§" }, Sent());
            Assert.Equal("Updating New Value", dialogs.Busy);

            // For enum writes the module answers 215; after it the busy indicator hides and 313
            // follows.
            generic.ParseMessage("215");
            Assert.Null(dialogs.Busy);
            Assert.Equal(new[] { "312§10§3§", "313" }, Sent());
        }

        [Fact]
        public void PasswordIsSentOnlyWhenBothEntriesMatchAndAreNoLongerThanTheMaximum()
        {
            // Editor 4 is the password editor, and the 8 in the init message is the maximum
            // length. "abc1234"/"abc1235" differ, and "abcd12345" has nine characters, so both are
            // refused. The eight-character "abcd1234" is sent as 310 with the datapoint.
            Start(4, "201§0§10§8§0§0§0");
            Enter("abc1234", "abc1235");
            Enter("abcd12345", "abcd12345");
            Assert.Empty(Sent());

            Enter("abcd1234", "abcd1234");
            Assert.Equal(new[] { "310§10§abcd1234§" }, Sent());
        }

        // The module's init, message and disconnect reach the password editor on the messaging thread.
        [Fact]
        public void PasswordEditorTakesTheModulesMessagesOffTheScreensThread()
        {
            // Only the editor choice goes in on the test thread. The init, 217 and 206 messages
            // then arrive on another thread.
            generic.ParseMessage("1§4");
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // With this on, touching a control from the wrong thread throws
            // InvalidOperationException, which the thread's catch stores in error.
            Control.CheckForIllegalCrossThreadCalls = true;
            Exception error = null;
            Thread messages = new Thread(() =>
            {
                try
                {
                    foreach (string message in new[] { "201§0§10§8§0§0§0", "217§Password written§0§64", "206" })
                    {
                        generic.ParseMessage(message);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            messages.Start();
            // Joining in short steps while pumping with DoEvents lets calls that the editor
            // marshals to this thread run. A plain Join could wait forever if the editor blocks on
            // such a call.
            while (!messages.Join(10))
            {
                Application.DoEvents();
            }
            // The flag is restored before the asserts, so a failing assert still leaves it as
            // found.
            Control.CheckForIllegalCrossThreadCalls = check;

            Assert.Null(error);
            Assert.Equal("Road Speed Limit", Find<Label>("labelDescription").Text);
            Assert.Equal(new[] { "Password written|0|64" }, dialogs.Shown);
            // 217 shows its text with the buttons and type it carries, and 206 after it yields
            // 311.
            Assert.Equal(new[] { "311" }, Sent());
        }

        // Key types by KeyPressType: 3 Numeric, 2 Alpha, 1 AlphaNumeric, 0 AllCharacters.
        [Theory]
        [InlineData("3", 'a', false)]
        [InlineData("3", '5', true)]
        [InlineData("2", '5', false)]
        [InlineData("1", '#', false)]
        [InlineData("0", '#', true)]
        public void PasswordBoxesTakeOnlyTheKeysTheModuleAllows(string keyType, char key, bool taken)
        {
            // The fifth field of the init message is the key type listed in the comment above.
            Start(4, "201§0§10§8§" + keyType + "§0§0");
            foreach (string box in new[] { "textBoxPasswordValue", "textBoxConfirmValue" })
            {
                KeyPressEventArgs e = new KeyPressEventArgs(key);
                // OnKeyPress is protected, so it is called by reflection. A refused key comes back
                // with Handled set, hence taken equals !Handled.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<TextBox>(box), new object[] { e });
                Assert.Equal(taken, !e.Handled);
            }
        }

        [Fact]
        public void StringIsWrittenWithItsDatapointAndTheModulesAnswerIsShown()
        {
            // Editor 1 writes a string. The current value 105 from the vehicle file is shown, and
            // the entered text goes out as 310 with datapoint 10.
            Start(1, "201§0§10§0§0§0");
            Assert.Equal("105", Find<Label>("labelCurrentValue").Text);
            Find<TextBox>("textBoxNewValue").Text = "TRK-0099";
            Find<PocketButton>("pocketButtonOk").PerformClick();
            Assert.Equal(new[] { "310§10§TRK-0099§" }, Sent());

            // A 217 message ends the wait and shows its text with the buttons and type given in
            // the message.
            generic.ParseMessage("217§Unit number written§0§64");
            Assert.Null(dialogs.Busy);
            Assert.Equal(new[] { "Unit number written|0|64" }, dialogs.Shown);
        }

        [Theory]
        [InlineData(1, "201§0§10§0§0§0", "311")]
        [InlineData(2, "201§0§10§0§0§0§0", "313")]
        [InlineData(3, "201§0§10§0§0§0§§§§0§0", "311")]
        [InlineData(4, "201§0§10§8§0§0§0", "311")]
        public void BackKeyEndsTheTest(int editor, string init, string reply)
        {
            // The back key of the active view ends the test with the reply given in the data: 311
            // for the string, numeric and password editors, 313 for the enum editor.
            Start(editor, init);
            ((PocketView)body.ActiveSmartPart).PerformBackKeyPressed(new CancelEventArgs());
            Assert.Equal(new[] { reply }, Sent());
        }

        [Fact]
        public void GenericNeedsACalibrationMessageAndAKnownEditor()
        {
            // An init message before any editor choice throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => generic.ParseMessage("201§0§10§0§0§0"));
            Start(1, "201§0§10§0§0§0");
            ISmartPart editor = body.ActiveSmartPart;
            // The unknown editor 9 throws ArgumentOutOfRangeException and leaves the shown editor
            // in place.
            Assert.Throws<ArgumentOutOfRangeException>(() => generic.ParseMessage("1§9"));
            Assert.Same(editor, body.ActiveSmartPart);

            // Choosing another editor replaces the view and hides the earlier one.
            Start(3, "201§0§10§0§0§0§§§§0§0");
            Assert.IsAssignableFrom<Generic.CalibrationNumericView>(body.ActiveSmartPart);
            Assert.False(((Control)editor).Visible);
        }

        /// <summary>
        /// The editor choice "1§n" must precede the init message.
        /// </summary>
        private void Start(int editor, string init)
        {
            generic.ParseMessage("1§" + editor);
            generic.ParseMessage(init);
        }

        private void Enter(string password, string confirmation)
        {
            Find<TextBox>("textBoxPasswordValue").Text = password;
            Find<TextBox>("textBoxConfirmValue").Text = confirmation;
            Find<PocketButton>("pocketButtonOk").PerformClick();
        }

        /// <summary>
        /// Searches the active view and all its children by control name; [0] throws
        /// IndexOutOfRangeException when the name is missing.
        /// </summary>
        private T Find<T>(string name) where T : Control
        {
            return (T)((Control)body.ActiveSmartPart).Controls.Find(name, true)[0];
        }

        private string[] Sent()
        {
            // The module keeps its replies in a private Queue named replies, read here by
            // reflection. ToArray copies them oldest first without consuming them, so later calls
            // see earlier replies again.
            return ((Queue<string>)typeof(Module).GetField("replies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module)).ToArray();
        }

        private static void Restore<T>(T old) where T : class
        {
            // The service is removed first, so Add never meets an existing registration; a null
            // old leaves the service unregistered.
            RootWorkItem.Services.Remove<T>();
            if (old != null)
            {
                RootWorkItem.Services.Add<T>(old);
            }
        }

        /// <summary>
        /// Message boxes are logged as "message|buttons|type", with the enums as integers, and are
        /// answered with Answer. The task dialog's Show and Hide set and clear Busy.
        /// </summary>
        private sealed class Dialogs : IMessageDialogService, ITaskDialogService
        {
            public readonly List<string> Shown = new List<string>();
            public MessageViewResult Answer = MessageViewResult.OK;
            public string Busy;

            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type)
            {
                Shown.Add(message + "|" + (int)buttons + "|" + (int)type);
                return Answer;
            }

            /// <summary>
            /// The extra status and button texts are dropped, so these overloads log exactly as the
            /// four-argument one does.
            /// </summary>
            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type, string status) => Show(message, caption, buttons, type);

            public MessageViewResult Show(string message, string caption, MessageViewButtons buttons, MessageViewType type, string status, string button1, string button2) => Show(message, caption, buttons, type);

            public void Show(string message) => Busy = message;

            public void Show(string message, int minimumDuration) => Busy = message;

            public void Hide() => Busy = null;
        }
    }
}
