/*
 * Declares a tools view that raises events for bus diagnostics, data recording, remote access and
 * scan logging, with flags for vehicle connection and logging state.
 */
using System;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal interface IAdvancedToolsView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler BusDiagnostics;

        event EventHandler RecordData;

        event EventHandler RemoteAccess;

        event EventHandler ToggleScanVehicleLogging;

        bool VehicleConnected { get; set; }

        bool ScanVehicleLoggingEnabled { get; set; }
    }
}
