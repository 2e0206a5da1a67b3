/*
 * Lets the user choose the device time zone and automatic daylight-saving setting. The presenter
 * subscribes to the view's Activated and SaveClicked events. Activation fills the view with the
 * filtered, sorted zone names and the current settings. Saving looks up the chosen name and
 * applies it through TimeZoneData, then refreshes the date-time service and returns to the
 * previous view, or shows the Win32 error code on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;

namespace Dorvodor.PocketIQ.Main.Views {
    internal class TimeZonePresenter {
        public TimeZonePresenter(ITimeZoneView view) {
            View = view;
            View.Activated += View_Activated;
            View.SaveClicked += View_SaveClicked;

            timeZones = TimeZoneData.TimeZones;
            // Zones without a display name are dropped, because the name is both the shown item
            // and the key used to find the zone on save.
            timeZones = timeZones.Where(t => !String.IsNullOrEmpty(t.DisplayName)).ToList();
            timeZones.Sort(new TimeZoneComparer());
        }

        public ITimeZoneView View { get; private set; }

        /// <summary>
        /// Filled by the OpenNETCF IoC container through the ServiceDependency attribute.
        /// </summary>
        [ServiceDependency]
        private IDateTimeService DateTimeService { get; set; }

        [ServiceDependency]
        private IMessageDialogService MessageDialogService { get; set; }

        private List<TimeZoneInformation> timeZones;

        private void View_Activated(object sender, EventArgs e) {
            UpdateView();
        }

        private void View_SaveClicked(object sender, EventArgs e) {
            // Single throws if no zone, or more than one zone, has the selected name, so display
            // names must be unique.
            var tz = timeZones.Single(t => t.DisplayName == View.SelectedTimeZone);

            if(TimeZoneData.SetTimeZone(tz)) {
                // The daylight-saving flag is stored only after the zone itself was set
                // successfully.
                TimeZoneData.AutoDst = View.AutoDaylightTime;
                DateTimeService.Refresh();
                Infrastructure.Constants.CommonWorkspaces.Body.Show(View.PreviousView);
            }
            else {
                var err = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                MessageDialogService.Show(string.Format("Failed to set the time zone.\r\n\r\nError: {0}", err), string.Empty, MessageViewButtons.OK, MessageViewType.Error);
            }
        }

        private void UpdateView() {
            var names = timeZones.Select(t => t.DisplayName);

            var items = new List<SelectableItem>();
            foreach(var name in names) {
                items.Add(new SelectableItem(name, true));
            }
            View.DisplayItems(items);
            View.AutoDaylightTime = TimeZoneData.AutoDst;
            View.SelectedTimeZone = TimeZoneData.GetTimeZone().DisplayName;
        }

        private class TimeZoneComparer : IComparer<TimeZoneInformation> {
            public int Compare(TimeZoneInformation x, TimeZoneInformation y) {
                // The final true makes the comparison case-insensitive, so "pacific" and "Pacific"
                // sort as equal.
                return String.Compare(x.DisplayName, y.DisplayName, true);
            }
        }
    }
}
