/*
 * Holds a session name and vehicle id as read-write strings. StartRecording carries no payload, so
 * both values are read from the properties.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IStartRecordingView : ISmartPart, IPocketView
    {
        event EventHandler StartRecording;

        string SessionName { get; set; }
        string VehicleId { get; set; }
    }
}
