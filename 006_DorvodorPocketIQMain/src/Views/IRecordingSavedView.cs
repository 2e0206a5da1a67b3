/*
 * Shows a vehicle id, session name and recording length. StartRecording and ViewRecording are
 * payload-free requests.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IRecordingSavedView : ISmartPart, IPocketView
    {
        event EventHandler StartRecording;
        event EventHandler ViewRecording;

        string VehicleId { get; set; }
        string SessionName { get; set; }
        TimeSpan RecordingLength { get; set; }
    }
}
