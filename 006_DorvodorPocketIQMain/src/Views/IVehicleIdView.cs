/*
 * Declares an internal view for entering a vehicle ID, with cancel and continue events.
 */
using System;

using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal interface IVehicleIdView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler CancelClicked;
        event EventHandler ContinueClicked;

        /// <summary>
        /// The continue button's label text is settable.
        /// </summary>
        String ContinueText { get; set; }
        String VehicleId { get; set; }
    }
}
