// Stand-in for OpenNETCF.IoC.UI.Workspace and DeckWorkspace: controls that show smart parts
// docked to fill them, keep them cached, and raise the activation events.
using System;
using System.Windows.Forms;
using OpenNETCF.IoC;

namespace OpenNETCF.IoC.UI
{
    public class Workspace : Control, IWorkspace
    {
        /// <summary>
        /// Counts Show calls, so an outer Show can tell that a handler showed another part.
        /// </summary>
        private int showCount;

        /// <summary>
        /// The part shown now (null before the first Show and after the active part is closed).
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ISmartPart ActiveSmartPart { get; private set; }

        /// <summary>
        /// The part that was active before ActiveSmartPart; during a Show it is already the part
        /// being left when the new part's Activating and Activated events run.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ISmartPart PreviousActiveSmartPart { get; private set; }

        /// <summary>
        /// The part the last Show was asked to show; set before the old part's Deactivating.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ISmartPart PendingActiveSmartPart { get; private set; }

        /// <summary>
        /// Shows the part docked to fill the workspace and activates it. The active part's
        /// Deactivating and the new part's Activating may cancel; a handler that shows another
        /// part meanwhile makes this call give way. Showing the active part again only brings
        /// it to the front; showing null does nothing. A call from another thread is handed to
        /// the workspace's thread.
        /// </summary>
        public void Show(ISmartPart smartPart)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<ISmartPart>(Show), smartPart);
                return;
            }

            if (smartPart == null)
            {
                return;
            }

            Control control = smartPart as Control;
            if (control == null)
            {
                throw new ArgumentException("A smart part must be a Control.", "smartPart");
            }

            ISmartPart old = ActiveSmartPart;
            if (old == smartPart)
            {
                control.Visible = true;
                control.BringToFront();
                return;
            }

            int version = ++showCount;
            PendingActiveSmartPart = smartPart;

            SmartPart oldPart = old as SmartPart;
            if (oldPart != null)
            {
                GenericCancelEventArgs<ISmartPart> deactivating = new GenericCancelEventArgs<ISmartPart>(old);
                oldPart.OnDeactivating(deactivating);
                if (deactivating.Cancel || version != showCount)
                {
                    return;
                }
            }

            ISmartPart previous = PreviousActiveSmartPart;
            PreviousActiveSmartPart = old;

            SmartPart newPart = smartPart as SmartPart;
            if (newPart != null)
            {
                GenericCancelEventArgs<ISmartPart> activating = new GenericCancelEventArgs<ISmartPart>(smartPart);
                newPart.OnActivating(activating);
                if (version != showCount)
                {
                    return;
                }
                if (activating.Cancel)
                {
                    PreviousActiveSmartPart = previous;
                    return;
                }
            }

            ActiveSmartPart = smartPart;
            smartPart.Workspace = this;

            if (control.Parent != this)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            control.Visible = true;
            control.BringToFront();

            Control oldControl = old as Control;
            if (oldControl != null && oldControl.Parent == this)
            {
                oldControl.Visible = false;
            }

            if (oldPart != null)
            {
                oldPart.OnDeactivated();
            }
            if (newPart != null)
            {
                newPart.OnActivated();
            }
        }

        /// <summary>
        /// Hides the part without disposing it (it stays cached for a later Show). Closing the
        /// active part deactivates it and leaves no active part.
        /// </summary>
        public void Close(ISmartPart smartPart)
        {
            Control control = smartPart as Control;
            if (control == null || control.Parent != this)
            {
                return;
            }

            control.Visible = false;
            if (smartPart == ActiveSmartPart)
            {
                showCount++;
                ActiveSmartPart = null;
                PreviousActiveSmartPart = smartPart;
                PendingActiveSmartPart = null;

                SmartPart part = smartPart as SmartPart;
                if (part != null)
                {
                    part.OnDeactivated();
                }
            }
        }
    }

    /// <summary>
    /// A workspace that shows one part at a time out of a deck of cached parts.
    /// </summary>
    public class DeckWorkspace : Workspace
    {
    }
}
