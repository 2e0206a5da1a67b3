/*
 * Connects a units view to the stored Settings: on activation the view shows the saved unit of
 * measure, and on save the view's choice is stored before returning to the view's previous screen.
 */
using System;
using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Infrastructure.Constants;

namespace Dorvodor.PocketIQ.Main.Views
{
    class UnitsPresenter
    {
        public UnitsPresenter(IUnitsView view)
        {
            View = view;
            View.Activated += View_Activated;
            View.SaveClicked += View_SaveClicked;
        }

        public IUnitsView View { get; private set; }

        void View_Activated(object sender, EventArgs e)
        {
            if (Settings.Units.HasValue)
            {
                View.Units = Settings.Units;
            }
            else
            {
                // With no saved choice yet, English is shown as the default.
                View.Units = UnitOfMeasure.English;
            }
        }

        void View_SaveClicked(object sender, EventArgs e)
        {
            Settings.Units = View.Units;
            Settings.Save();
            CommonWorkspaces.Body.Show(View.PreviousView);
        }
    }
}
