using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    public delegate void ConnectVehicleEventHandler(object sender, ConnectVehicleEventArgs e);

    /// <summary>
    /// Asks whether to go on with the given modules; returns true to proceed.
    /// </summary>
    public delegate bool ProceedWithModulesEventHandler(IList<Module> modules);

    public class ConnectVehicleEventArgs : EventArgs
    {
        public ConnectVehicleEventArgs(ConnectVehicleState state)
            : this(state, null)
        {
        }

        public ConnectVehicleEventArgs(ConnectVehicleState state, IList<Module> modules)
        {
            State = state;
            Modules = modules;
        }

        public ConnectVehicleState State { get; private set; }

        /// <summary>
        /// Null when the state carries no modules.
        /// </summary>
        public IList<Module> Modules { get; private set; }
    }
}
