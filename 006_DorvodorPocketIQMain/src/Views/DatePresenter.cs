/*
 * Drives a date-entry view: activation clears the message and fills year, month and day with the
 * current local date, and apply checks the fields in order, stopping at the first problem with a
 * matching message before asking SetDateTime to set the date. A false result or any exception from
 * that call keeps the view open with an error message. Only a successful set navigates back to the
 * previous view.
 */
using System;

using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Main.Services;
using Dorvodor.PocketIQ.Main.Views;

using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    internal class DatePresenter
    {
        public DatePresenter(IDateView view)
        {
            View = view;

            View.Activated += View_Activated;
            View.ApplyClicked += View_ApplyClicked;
        }

        public IDateView View { get; private set; }

        /// <summary>
        /// The DateTime constructor does the calendar check, so month lengths and leap years follow
        /// its rules; for example, month 2 with day 30 throws and gives false. The parameters are
        /// ordered year, day, month.
        /// </summary>
        private bool IsDateValid(int year, int day, int month)
        {
            try
            {
                // If the date is invalid, an exception will be thrown.
                new DateTime(year, month, day);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private void View_Activated(object sender, EventArgs e)
        {
            View.ShowMessage(string.Empty);

            var dateNow = DateTime.Now;

            View.Year = dateNow.Year;
            View.Month = dateNow.Month;
            View.Day = dateNow.Day;
        }

        private void View_ApplyClicked(object sender, EventArgs e)
        {
            var year = View.Year;
            var month = View.Month;
            var day = View.Day;

            // A zero field counts as not yet selected, and only the first missing field, checked
            // as year then month then day, is reported.
            if (year == 0)
            {
                View.ShowMessage(Strings.ScreenDateSelectYear);
                return;
            }

            if (month == 0)
            {
                View.ShowMessage(Strings.ScreenDateSelectMonth);
                return;
            }

            if (day == 0)
            {
                View.ShowMessage(Strings.ScreenDateSelectDay);
                return;
            }

            if (!IsDateValid(year, day, month))
            {
                View.ShowMessage(Strings.ScreenDateInvalid);
                return;
            }

            // This starts false so that an exception from SetDate reaches the same error message
            // as a false return.
            bool datetimeSet = false;
            try
            {
                datetimeSet = SetDateTime.SetDate(year, month, day);
            }
            catch (Exception) { /* No permission, or some other error */ }

            if (!datetimeSet)
            {
                // Display error
                View.ShowMessage(Strings.ScreenDateNotNow);
                return;
            }

            NavigationService.ShowPreviousView();
            return;
        } // View_ApplyClicked
    } // class DatePresenter
} // namespace Dorvodor.PocketIQ.Main.Views
