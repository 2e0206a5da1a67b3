/*
 * Details of one recording, set as chassis number, VIN, file type, session name, timestamp and
 * duration. Play, Copy and Delete carry no payload, so the caller acts on whatever it filled in.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    interface IRecordingFileDetailsView : ISmartPart, IPocketView
    {
        event EventHandler Play;
        event EventHandler Copy;
        event EventHandler Delete;

        string ChassisNumber { get; set; }
        string Vin { get; set; }
        string FileType { get; set; }
        string SessionName { get; set; }
        DateTime DateTime { get; set; }
        TimeSpan Duration { get; set; }
    }
}
