/*
 * Drives the program's shared controls by reflection: Tap calls Control's protected WndProc with a
 * left-button-down then a left-button-up message at a client point, so the control's own mouse
 * handling runs just as it would for a screen tap. UI work runs on the main form's thread through
 * program.Ui or BeginInvoke, while the test thread polls with program.WaitFor. One test checks
 * that each dialog's location matches the main form's. The other walks from the home view to bus
 * diagnostics by tapping rows found by their resource text, then picks a protocol, and ends by
 * going back home.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Dialogs;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The controls many screens share, tapped as the screen gives a tap: the button-down and button-up
    // messages at a point of the control.
    [Collection("Program")]
    public class TappedControlsTests
    {
        /// <summary>
        /// Every test class in the "Program" collection shares this started program, so whatever
        /// screen one test leaves behind is where the next one begins.
        /// </summary>
        private readonly StartedProgram program;

        public TappedControlsTests(StartedProgram program)
        {
            this.program = program;
        }

        // Every dialog shows in the same place, over the program's window: three message boxes, then an ECU's text
        // prompt twice.
        [Fact]
        public void DialogsStayOverTheProgram()
        {
            // Indexes 0 to 2 show message boxes and 3 and 4 show text prompts; for example, i = 3
            // makes prompt true.
            for (int i = 0; i < 5; i++)
            {
                string message = "Message " + i;
                bool prompt = i >= 3;
                // BeginInvoke does not wait, which matters here because the dialogs are modal:
                // Invoke would block this thread until the dialog closed, and the dialog could
                // then never be found and tapped.
                IAsyncResult shown = program.MainForm.BeginInvoke(new Action(() =>
                {
                    if (!prompt)
                    {
                        MessageViewHelper.Show(message, "Caption");
                        return;
                    }

                    using (TextInputDialog input = new TextInputDialog())
                    {
                        input.Message = message;
                        input.ShowDialog();
                    }
                }));
                PocketDialog dialog = null;
                // The assignment inside the lambda keeps the first visible dialog for the steps
                // below; if none appears before WaitFor gives up, the test fails with this
                // message.
                Assert.True(program.WaitFor(() => (dialog = Application.OpenForms.OfType<PocketDialog>().FirstOrDefault(f => f.Visible)) != null), "no dialog shown");
                Assert.Equal(program.Ui(() => program.MainForm.Location), program.Ui(() => dialog.Location));
                program.Ui(() =>
                {
                    // The OK button's name depends on the dialog: the text prompt's is
                    // "pocketButtonOk" and the message box's is "pocketButton1". The search goes
                    // through nested child controls, and the tap lands at the button's centre.
                    PocketButton ok = dialog.Controls.Find(prompt ? "pocketButtonOk" : "pocketButton1", true).OfType<PocketButton>().First();
                    Tap(ok, ok.Width / 2, ok.Height / 2);
                });
                // The next dialog waits until this one's Show has returned, as the program's next dialog does.
                Assert.True(shown.AsyncWaitHandle.WaitOne(15000));
                // EndInvoke finishes the call that BeginInvoke started, once the wait above has
                // shown it completed within 15 seconds.
                program.MainForm.EndInvoke(shown);
            }
        }

        // Home > Advanced tools > Bus diagnostics: a tap opens the protocol drop-down and a tap on a row chooses it.
        [Fact]
        public void DropDownRowIsChosenByATap()
        {
            // A previous test may have left another screen showing, so this waits for the home
            // view before tapping.
            Assert.True(program.WaitFor(() => Body is HomeView));
            program.Ui(() => TapItem(Text("AdvancedTools")));
            Assert.True(program.WaitFor(() => Body is AdvancedToolsView));
            program.Ui(() => TapItem(Text("BusDiagnostics")));
            Assert.True(program.WaitFor(() => Body is BusDiagnosticsView));

            PocketComboBox protocols = Find<PocketComboBox>(Body, "pocketComboBoxProtocols");
            // The combo box's row list is a non-public field, so it is read by reflection to get
            // the row count and row rectangles.
            PocketList rows = (PocketList)typeof(PocketComboBox).GetField("pocketList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(protocols);
            program.Ui(() => Tap(protocols, protocols.Width / 2, protocols.Height / 2));
            // More than two rows are needed because row index 2 is tapped next.
            Assert.True(program.WaitFor(() => protocols.DropDownShown && rows.Items.Count > 2), "the drop-down did not open");
            program.Ui(() =>
            {
                Rectangle row = rows.GetItemRectangle(2);
                Tap(rows, row.X + 10, row.Y + row.Height / 2);
            });
            Assert.True(program.WaitFor(() => !protocols.DropDownShown));
            // An index of 2 shows that the tap chose the tapped row rather than only closing the
            // drop-down.
            Assert.Equal(2, program.Ui(() => protocols.SelectedIndex));

            // Goes back home so the next test in the collection starts from the home view.
            program.Home();
        }

        private static Control Body
        {
            // The control now active in the shared Body workspace, meaning the screen currently
            // shown.
            get { return (Control)CommonWorkspaces.Body.ActiveSmartPart; }
        }

        // A tap on the row of the body's list with this text.
        private static void TapItem(string text)
        {
            PocketList list = Find<PocketList>(Body, "pocketList1");
            // The items are cast to PocketListItem so their Text can be compared, and the first
            // row that matches gives the rectangle. Tapping 10 pixels in from the left at
            // mid-height lands inside that row.
            Rectangle row = list.GetItemRectangle(list.Items.Cast<PocketListItem>().ToList().FindIndex(i => i.Text == text));
            Tap(list, row.X + 10, row.Y + row.Height / 2);
        }

        internal static void Tap(Control control, int x, int y)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // The point packs y into the high 16 bits and x into the low 16. For example, x = 40
            // and y = 12 give (12 << 16) | 40 = 786472.
            IntPtr point = new IntPtr((y << 16) | x);
            // A wParam of 1 marks the left button as held during the down message, and the up
            // message carries zero.
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x0201, new IntPtr(1), point) });
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x0202, IntPtr.Zero, point) });
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants, and First throws when there is no match, which
            // fails the calling test.
            return (T)parent.Controls.Find(name, true).First();
        }

        private static string Text(string key)
        {
            // The resource class is looked up by full name in ConnectionService's assembly. Its
            // property may be non-public, and because it is static it is read with a null target.
            Type strings = typeof(ConnectionService).Assembly.GetType("Dorvodor.PocketIQ.Main.Strings");
            return (string)strings.GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }
    }
}
