/*
 * Spec and trip readings for one module. DisplaySpecsAndTripByModule takes the module with two
 * separate Datapoint sequences, ClearSpecsAndTrip resets them, and SaveReport is the only event.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ISpecsTripView : ISmartPart, IPocketView
    {
        void ClearSpecsAndTrip();
        void DisplaySpecsAndTripByModule(ModuleItem moduleItem, IEnumerable<Datapoint> specs, IEnumerable<Datapoint> trip);
        event EventHandler SaveReport;
    }
}
