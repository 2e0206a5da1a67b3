/*
 * Lets the user set the clock's hour and minute. Activation clears any message and fills the
 * fields from the current local time. Apply checks the AM/PM choice and both fields, calls
 * SetDateTime.SetTime, and on success shows the previous view again. Each failed check shows its
 * message and stops.
 */
using System;
using Dorvodor.PocketIQ.Infrastructure.Constants;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class TimePresenter
	{
		public TimePresenter(ITimeView timeView)
		{
			View = timeView;
			View.Activated += View_Activated;
			View.ApplyClicked += View_ApplyClicked;
		}

		public ITimeView View { get; private set; }

		private void View_Activated(object sender, EventArgs e)
		{
			View.ShowMessage(string.Empty);

			var now = DateTime.Now;
			// DateTime.Hour runs 0–23, so at 15:30 the view gets Hour 15 and Minute 30.
			View.Hour = now.Hour;
			View.Minute = now.Minute;
		}

		private void View_ApplyClicked(object sender, EventArgs e)
		{
			var hour = View.Hour;
			var minute = View.Minute;

			if (!View.IsAM && !View.IsPM)
			{
				View.ShowMessage(Strings.SelectAMorPM);
				return;
			}

			// A negative hour or minute counts as nothing selected.
			if (hour < 0)
			{
				View.ShowMessage(Strings.SelectHour);
				return;
			}

			if (minute < 0)
			{
				View.ShowMessage(Strings.SelectMinute);
				return;
			}

			// A false result from SetTime keeps the user on this view with a message.
			if (!SetDateTime.SetTime(hour, minute))
			{
				View.ShowMessage(Strings.CannotSetTimeNow);
				return;
			}

			// Returns to the previous view (which should be the views hosting body)
			CommonWorkspaces.Body.Show(View.PreviousView);
		}

	}
}
