using System;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Event arguments for a listview events that uses the selected index.
    /// </summary>
    public class PocketListItemEventArgs :
        EventArgs
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the ListItemEventArgs.
        /// </summary>
        /// <param name="index">Selected item index.</param>
        public PocketListItemEventArgs(int index)
        {
            // Stored without a range check, so any int, even a negative one, reaches listeners;
            // the private setter keeps it fixed afterwards.
            Index = index;
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Selected item index property.
        /// </summary>
        public int Index { get; private set; }

        #endregion
    }
}
