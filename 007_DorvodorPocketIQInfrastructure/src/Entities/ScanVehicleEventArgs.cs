/*
 * Carries a ScanVehicleState to ScanVehicleEventHandler subscribers, together with the
 * auto-identification items when the state has them. The one-argument constructor passes null for
 * the items, so AutoIdItems is null there.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    public delegate void ScanVehicleEventHandler(object sender, ScanVehicleEventArgs e);

    public class ScanVehicleEventArgs : EventArgs
    {
        public ScanVehicleEventArgs(ScanVehicleState state)
            : this(state, null)
        {
        }

        public ScanVehicleEventArgs(ScanVehicleState state, List<AutoIdItem> autoIdItems)
        {
            State = state;
            AutoIdItems = autoIdItems;
        }

        public ScanVehicleState State { get; private set; }

        /// <summary>
        /// Null when the state carries no items.
        /// </summary>
        public List<AutoIdItem> AutoIdItems { get; private set; }
    }
}
