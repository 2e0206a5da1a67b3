/*
 * Status panel during recording. The caller pushes elapsed and remaining time as TimeSpans along
 * with fault and flag counts, and FlagEvent and StopRecording are the only inputs reported back.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IRecordDataView : ISmartPart, IPocketView
    {
        event EventHandler FlagEvent;
        event EventHandler StopRecording;

        string VehicleId { get; set; }
        string SessionName { get; set; }
        TimeSpan TimeElapsed { get; set; }
        TimeSpan TimeRemaining { get; set; }
        int FaultCount { get; set; }
        int FlagCount { get; set; }
    }
}
