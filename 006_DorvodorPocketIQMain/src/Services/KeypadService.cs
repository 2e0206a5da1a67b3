using System;
using System.ComponentModel;
using Dorvodor.PocketIQ.Infrastructure.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Services
{
    /// <summary>
    /// Holds the enabled state of the back and home keys and relays key presses to subscribers;
    /// both keys start enabled.
    /// </summary>
    public class KeypadService : IKeypadService
    {
        private bool backEnabled;
        private bool homeEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeypadService"/> class.
        /// </summary>
        public KeypadService()
        {
            backEnabled = true;
            homeEnabled = true;
        }

        #region IKeypadService Members

        /// <summary>
        /// Occurs when [back enabled changed].
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> BackEnabledChanged;

        /// <summary>
        /// Occurs when [back key pressed].
        /// </summary>
        public event CancelEventHandler BackKeyPressed;

        /// <summary>
        /// Performs the back key pressed.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        public void PerformBackKeyPressed(CancelEventArgs e)
        {
            if (BackKeyPressed != null)
            {
                BackKeyPressed(this, e);
            }
        }

        /// <summary>
        /// Occurs when [home enabled changed].
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> HomeEnabledChanged;

        /// <summary>
        /// Occurs when [home key pressed].
        /// </summary>
        public event CancelEventHandler HomeKeyPressed;

        /// <summary>
        /// Performs the home key pressed.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        public void PerformHomeKeyPressed(CancelEventArgs e)
        {
            if (HomeKeyPressed != null)
            {
                HomeKeyPressed(this, e);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [back enabled].
        /// </summary>
        /// <value><c>true</c> if [back enabled]; otherwise, <c>false</c>.</value>
        public bool BackEnabled
        {
            get
            {
                return backEnabled;
            }
            set
            {
                // The event fires only on an actual change, so setting the current value again
                // raises nothing.
                if (backEnabled != value)
                {
                    backEnabled = value;
                    OnBackEnabledChanged(new GenericEventArgs<bool>(backEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [home enabled].
        /// </summary>
        /// <value><c>true</c> if [home enabled]; otherwise, <c>false</c>.</value>
        public bool HomeEnabled
        {
            get
            {
                return homeEnabled;
            }
            set
            {
                if (homeEnabled != value)
                {
                    homeEnabled = value;
                    OnHomeEnabledChanged(new GenericEventArgs<bool>(homeEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [navigation enabled].
        /// </summary>
        /// <value><c>true</c> if [navigation enabled]; otherwise, <c>false</c>.</value>
        public bool NavigationEnabled
        {
            get
            {
                // True only when both keys are enabled; with one of them disabled this reads false
                // even though the other still works.
                return backEnabled && homeEnabled;
            }
            set
            {
                // Setting this can raise zero, one or two change events, back first, depending on
                // which flags actually change; e.g. back true, home false, set true raises only
                // HomeEnabledChanged.
                BackEnabled = value;
                HomeEnabled = value;
            }
        } 

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when [back enabled changed].
        /// </summary>
        /// <param name="e">The event data holding the new back enabled state.</param>
        private void OnBackEnabledChanged(GenericEventArgs<bool> e)
        {
            // The event is null while nobody is subscribed, so it is checked before raising.
            if (BackEnabledChanged != null)
            {
                BackEnabledChanged(this, e);
            }
        }

        /// <summary>
        /// Called when [home enabled changed].
        /// </summary>
        /// <param name="e">The event data holding the new home enabled state.</param>
        private void OnHomeEnabledChanged(GenericEventArgs<bool> e)
        {
            if (HomeEnabledChanged != null)
            {
                HomeEnabledChanged(this, e);
            }
        }

        #endregion
    }
}
