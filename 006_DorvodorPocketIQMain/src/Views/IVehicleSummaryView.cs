/*
 * Declares the vehicle-summary view contract. It covers identification and engine fields, top
 * speeds as text and a module list with fault counts, plus events for opening a module's faults
 * and for saving a report.
 */
using System;
using System.Collections.Generic;

using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// NotPresent is the first member, so it is also this enum's default value, zero.
    /// </summary>
    public enum VehicleSummaryEngineDisplayMode
    {
        NotPresent,
        Standard,
        OBDII
    }

    internal interface IVehicleSummaryView : IPocketView, ISmartPart, IDisposable
    {
        /// <summary>
        /// Handlers must match Action&lt;ModuleItem, Boolean&gt; and receive the module item plus a
        /// Boolean flag, not EventHandler arguments.
        /// </summary>
        event Action<ModuleItem, Boolean> ShowModuleFaults;

        /// <summary>
        /// Raised by the Save button.
        /// </summary>
        event EventHandler SaveVehicleReport;

        VehicleSummaryEngineDisplayMode VehicleSummaryEngineDisplayMode { get; set; }
        String Vin { get; set; }
        String Make { get; set; }
        String Model { get; set; }
        String EngineSerialNumber { get; set; }

        /// <summary>
        /// Speeds are strings, so callers pass values already formatted for display.
        /// </summary>
        String MaxVehicleSpeed { get; set; }
        String MaxCruiseSpeed { get; set; }

        void SetDisplayedModuleItems (IEnumerable<ModuleItem> moduleItems);

        void UpdateFaultCounts (Module module);
    }
}
