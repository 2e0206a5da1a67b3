/*
 * Display of one fault's freeze-frame: the fault code plus its captured Datapoints. It declares no
 * events, so data only flows in.
 */
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IFreezeFrameView : ISmartPart, IPocketView
    {
        void SetDisplayedFault(FaultCode faultCode);
        void SetDisplayedFreezeFrameData(IEnumerable<Datapoint> datapoints);

    }
}
