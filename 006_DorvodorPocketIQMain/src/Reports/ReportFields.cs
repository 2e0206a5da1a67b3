using System;

namespace Dorvodor.PocketIQ.Main.Reports
{
    /// <summary>
    /// Defines options for the data fields that can be included in a snapshot report.
    /// </summary>
    [Flags]
    internal enum ReportFields
    {
        /// <summary>
        /// No fields are included in the report.
        /// </summary>
        None = 0,

        /// <summary>
        /// Events are included in the report.
        /// </summary>
        Events = 1,

        /// <summary>
        /// Faults are included in the report.
        /// </summary>
        Faults = 2,

        /// <summary>
        /// Live data parameters are included in the report.
        /// </summary>
        LiveData = 4,

        /// <summary>
        /// Vehicle parameters are included in the report.
        /// </summary>
        Parameters = 8,

        /// <summary>
        /// Vehicle specifications are included in the report.
        /// </summary>
        Specifications = 16,

        /// <summary>
        /// Tripometer data is included in the report.
        /// </summary>
        TripData = 32
    }
}
