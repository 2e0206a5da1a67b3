/*
 * Declares vehicle auto identification. BeginScan takes an AutoIdScanMode, ScanVehicleStateChanged
 * reports ScanVehicleEventArgs, and ScanState and AutoIdItems hold the current state and items.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Infrastructure.Entities;

namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Identifies the vehicle (auto identification).
    /// </summary>
    public interface IScanVehicleService
    {
        event ScanVehicleEventHandler ScanVehicleStateChanged;

        List<AutoIdItem> AutoIdItems { get; }

        AutoIdScanMode ScanMode { get; set; }

        ScanVehicleState ScanState { get; }

        void BeginScan(AutoIdScanMode scanMode);
    }
}
