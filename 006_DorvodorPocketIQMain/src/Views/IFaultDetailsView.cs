/*
 * Shows one fault from either of two sources: a live FaultCode with its freeze-frame Datapoints,
 * or a SnapshotFault. ShowFreezeFrame and ClearFault carry no payload, so the caller has to keep
 * track of which fault is on screen.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Snapshot;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IFaultDetailsView : ISmartPart, IPocketView
    {
        event EventHandler ShowFreezeFrame;
        event EventHandler ClearFault;

        void SetDisplayedFaultCode(FaultCode faultCode);
        void SetDisplayedFreezeFrameData(IEnumerable<Datapoint> data);
        void SetDisplayedSnapshotFault(SnapshotFault fault);
    }
}
