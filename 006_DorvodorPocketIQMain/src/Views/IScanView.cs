/*
 * Progress display for connecting to and scanning a vehicle. It only receives state: a connection
 * type, a connect state with the module list and scan mode, and a scan state. It declares no
 * events.
 */
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IScanView : ISmartPart, IPocketView
    {
        void UpdateConnectionStatus(ConnectionType connectionType);
        void UpdateConnectVehicleState(ConnectVehicleState state, IList<Module> modules, AutoIdScanMode scanMode);
        void UpdateScanVehicleStatus(ScanVehicleState state);
    }
}
