/*
 * Shows a busy form with a message over the body workspace's top-level control, and keeps it up
 * for at least a minimum time. Show records the start tick and the duration. Hide pumps window
 * messages until that time has passed, then hides the form. The owner and form are created on the
 * first Show and reused until Dispose.
 */
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using System;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Services
{
    internal class TaskDialogService : ITaskDialogService, IDisposable
    {
        private const int DefaultMinimumDuration = 1000;

        private FormBusy taskForm;
        private Control owner;
        private int minimumDuration;
        private int startTicks;

        public void Hide()
        {
            if (taskForm != null)
            {
                // If minimum duration has not elapsed, spin a while
                while (Environment.TickCount - startTicks < minimumDuration)
                {
                    // Pumping messages keeps the UI painting while Hide waits. Example: Show at
                    // tick 5000 with 1000 ms, then Hide at 5300, spins for about 700 ms.
                    Application.DoEvents();
                }

                taskForm.Hide();
            }
        }

        public void Show(string message)
        {
            Show(message, DefaultMinimumDuration);
        }

        public void Show(string message, int minimumDuration)
        {
            if (owner == null)
            {
                owner = CommonWorkspaces.Body.TopLevelControl;
            }

            if (taskForm == null)
            {
                taskForm = new FormBusy(owner);
            }

            taskForm.Text = message;

            if (!taskForm.Visible)
            {
                taskForm.Bounds = owner.Bounds;
                taskForm.Show();
                taskForm.Refresh();
            }

            // Values below the default are raised to it, so Show(message, 200) still holds the
            // form for 1000 ms. Every Show call restarts the timing.
            this.minimumDuration = Math.Max(DefaultMinimumDuration, minimumDuration);
            startTicks = Environment.TickCount;
        }

        public void Dispose()
        {
            if (taskForm != null)
            {
                taskForm.Dispose();
                taskForm = null;
            }

            owner = null;
        }
    }
}
