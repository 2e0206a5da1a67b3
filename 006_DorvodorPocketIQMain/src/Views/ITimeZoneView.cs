/*
 * Declares the contract for a time-zone settings view: a list of selectable zones, the chosen
 * zone, a daylight-time flag and a save event.
 */
using System;
using System.Collections.Generic;

using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;

using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ITimeZoneView : IPocketView, ISmartPart, IDisposable
    {
        event EventHandler SaveClicked;

        String SelectedTimeZone { get; set; }
        Boolean AutoDaylightTime { get; set; }

        /// <summary>
        /// Shows the given items as choices, while the selected zone is read and written separately
        /// as a string.
        /// </summary>
        void DisplayItems (IEnumerable<SelectableItem> items);
    }
}
