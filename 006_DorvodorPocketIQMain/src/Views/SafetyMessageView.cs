/*
 * Shows a caution message as HTML under a caption header and blocks keypad navigation while it is
 * the active view. Pressing OK returns to the previous view and then runs Callback.
 */
using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class SafetyMessageView : PocketView
    {
        /// <summary>
        /// The field initializer runs when the view is constructed, so an IKeypadService must
        /// already be registered by then. The cast throws if the registered service is not a
        /// KeypadService.
        /// </summary>
        private KeypadService keypadService = (KeypadService)RootWorkItem.Services.Get<IKeypadService>();

        public SafetyMessageView()
            : base()
        {
            this.InitializeComponent();
        }

        public Action Callback
        {
            get
            {
                return OnDismissed;
            }
            set
            {
                OnDismissed = value;
            }
        }

        private Action OnDismissed;

        public string Html
        {
            get
            {
                return this.simpleBrowser.Html;
            }
            set
            {
                this.simpleBrowser.Html = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.pocketLabelHeader.Text;
            }
            set
            {
                this.pocketLabelHeader.Text = value;
            }
        }

        public override void OnActivated()
        {
            // disable keypad navigation for the current view, it is enabled again upon deactivation
            keypadService.NavigationEnabled = false;

            base.OnActivated();
        }

        /// <summary>
        /// Turns navigation back on, restoring what OnActivated switched off.
        /// </summary>
        public override void OnDeactivated()
        {
            // enable keypad navigation
            keypadService.NavigationEnabled = true;

            base.OnDeactivated();
        }

        private void pocketButtonOK_Click(object sender, EventArgs e)
        {
            NavigationService.ShowPreviousView();
            // Runs after navigating back. It is called without a null check, so Callback must be
            // set before OK can be pressed.
            OnDismissed();
        }
    }
}
