using System;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Date and time menu: Date, Time and Time zone, each showing its current value.
    /// </summary>
    internal class DateTimePresenter
    {
        public DateTimePresenter(IDateTimeView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.ItemActivate += View_ItemActivate;
        }

        public IDateTimeView View { get; private set; }

        /// <summary>
        /// The list is rebuilt on each activation, so values changed on the sub-screens show on
        /// return.
        /// </summary>
        private void View_Activated(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            var items = new[]
            {
                new SelectableItem(Strings.Date) { SubText = now.ToLongDateString() },
                new SelectableItem(Strings.Time) { SubText = now.ToShortTimeString() },
                new SelectableItem(Strings.TimeZone) { SubText = Dorvodor.IQ.Common.TimeZoneData.GetTimeZone().DisplayName }
            };

            View.DisplayItems(items);
        }

        /// <summary>
        /// Matches on the item text, so it must use the same strings as View_Activated.
        /// </summary>
        private void View_ItemActivate(object sender, GenericEventArgs<SelectableItem> e)
        {
            if (e.Value == null)
            {
                return;
            }

            if (e.Value.Text == Strings.Date)
            {
                NavigationService.ShowDateView();
            }
            else if (e.Value.Text == Strings.Time)
            {
                NavigationService.ShowTimeView();
            }
            else if (e.Value.Text == Strings.TimeZone)
            {
                NavigationService.ShowTimeZoneView();
            }
        }
    }
}
