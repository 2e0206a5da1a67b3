using System;

namespace Dorvodor.PocketIQ.Main.Model
{
    /// <summary>
    /// Flags for the sections a report includes. They are independent of one another, and all are
    /// false by default.
    /// </summary>
    public class ReportSelections
    {

        /// <summary>
        /// Gets or sets a value indicating whether report selections includes faults.
        /// </summary>
        public Boolean Faults { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [report selections includes live data].
        /// </summary>
        /// <remarks>
        /// Report selections includes live data CAN be true when Live Data is false.
        /// </remarks>
        public Boolean LiveData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether report selections includes parameters.
        /// </summary>
        public Boolean Parameters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether report selections includes specifications.
        /// </summary>
        public Boolean Specifications { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether report selection includes trip data.
        /// </summary>
        public Boolean TripData { get; set; }
    }
}
