using System;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using OpenNETCF.IoC.UI;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The shared on-screen keyboard with the embedded Keyboard_English_UnitedStates_720x220 layout:
    // keys are tapped at their places in that layout (rows at y 1, 56, 111, 166). Controls share the
    // RootWorkItem collection with the other UI tests: Mono's WinForms hangs when two threads drive it.
    [Collection("RootWorkItem")]
    public class KeyboardTests : IDisposable
    {
        private readonly DeckWorkspace body = CommonWorkspaces.Body;

        public KeyboardTests()
        {
            CommonWorkspaces.Body = new DeckWorkspace();
        }

        public void Dispose()
        {
            PocketKeyboard.HideKeyboard();
            CommonWorkspaces.Body.Dispose();
            CommonWorkspaces.Body = body;
        }

        private static void Tap(int x, int y)
        {
            Form keyboard = Application.OpenForms["PocketKeyboardForm"];
            var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(keyboard, new object[] { e });
            }
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void LayoutTypesSwitchesViewsAndShifts()
        {
            using (var box = new PocketTextBox())
            {
                new PocketKeyboard().Show(box, KeyboardViewType.Alpha);
                Assert.True(PocketKeyboard.Visible);

                Tap(1, 1);                       // q
                Tap(1, 111); Tap(1, 1);          // Shift, q
                Tap(1, 1);                       // shift was one-shot
                Tap(109, 166);                   // space
                Tap(613, 111);                   // backspace
                Assert.Equal("qQq", box.Text);

                Tap(1, 166); Tap(1, 1);          // 123, then 1
                Tap(1, 111); Tap(1, 1);          // #+=, then [
                Tap(1, 111); Tap(649, 1);        // 123, then 0
                Tap(1, 166); Tap(37, 56);        // ABC, then a
                Tap(1, 111); Tap(1, 166); Tap(1, 166); Tap(37, 56); // Shift dropped by a view switch
                Assert.Equal("qQq1[0aa", box.Text);

                Tap(505, 166);                   // Hide
                Assert.False(PocketKeyboard.Visible);
            }
        }

        // A text box opens the keyboard in the view its InputType names; None opens none.
        [Fact]
        public void InputTypeChoosesWhatCanBeTyped()
        {
            using (var box = new PocketTextBox())
            {
                box.InputType = KeyboardInputType.Numeric;
                Click(box);
                Assert.True(PocketKeyboard.Visible);
                Tap(1, 1);
                box.InputType = KeyboardInputType.Symbol;
                Click(box);
                Tap(1, 1);
                box.InputType = KeyboardInputType.AlphaNumeric;
                Click(box);
                Tap(1, 1);
                Assert.Equal("1[q", box.Text);

                // MaxLength holds back further keys.
                box.MaxLength = 3;
                Tap(73, 1);
                Assert.Equal("1[q", box.Text);

                PocketKeyboard.HideKeyboard();
                box.InputType = KeyboardInputType.None;
                Click(box);
                Assert.False(PocketKeyboard.Visible);
            }
        }

        // The network-adapter screen opens the numeric keyboard for the tapped address box.
        [Fact]
        public void NumericKeyboardTypesIntoAnAddressBox()
        {
            using (var form = new Form())
            {
                var box = new PocketIPAddressBox();
                form.Controls.Add(box);
                form.Show();
                box.Focus();
                Assert.True(box.Controls[0].Focused);
                new PocketKeyboard().Show(box, KeyboardViewType.Numeric);
                Tap(73, 1);
                Tap(1, 1);
                Assert.Equal("21.0.0.0", box.Text);
            }
        }
    }
}
