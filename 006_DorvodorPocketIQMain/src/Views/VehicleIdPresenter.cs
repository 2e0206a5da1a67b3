/*
 * Asks for a vehicle id during the print/save report workflow. On activation it shows the caller's
 * ContinueText and the id stored in ModuleService. Cancel leaves the workflow. Continue writes the
 * edited id back to ModuleService and then passes it to the OnContinue callback.
 */
using System;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	internal class VehicleIdPresenter
	{
		public VehicleIdPresenter(IVehicleIdView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.CancelClicked += View_CancelClicked;
			View.ContinueClicked += View_ContinueClicked;
		}

		public IVehicleIdView View { get; private set; }

		/// <summary>
		/// Copied into the view on each activation, so it must be set before the view is shown.
		/// </summary>
		public string ContinueText { get; set; }

		public Action<string> OnContinue { get; set; }

		[ServiceDependency]
		private ModuleService ModuleService { get; set; }

		private void View_Activated(object sender, GenericEventArgs<OpenNETCF.IoC.UI.ISmartPart> e)
		{
			View.ContinueText = ContinueText;
			View.VehicleId = ModuleService.VehicleId;
		}

		private void View_CancelClicked(object sender, EventArgs e)
		{
			NavigationService.ExitPrintSaveReportWorkflow();
		}

		private void View_ContinueClicked(object sender, EventArgs e)
		{
			ModuleService.VehicleId = View.VehicleId;

			// OnContinue is optional; without it, Continue only stores the id.
			if (OnContinue != null)
				OnContinue(View.VehicleId);
		}

	}
}
