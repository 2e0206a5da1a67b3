/*
 * Lets the user choose which sections go into a report and passes those choices on when Continue
 * is pressed. Four selectable items hold the state; the bool properties read and write them
 * directly. On activation the presenter syncs the module list with the shared ModuleService, and
 * selection changes may open a category chooser. Continue builds a ReportSelections from the items
 * and hands it to OnContinue, while Cancel leaves the workflow.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
	using System;

	using OpenNETCF.IoC;
	using OpenNETCF.IoC.UI;

	using Dorvodor.IQ.Xvds;
	using Dorvodor.PocketIQ.Main.Model;
	using Dorvodor.PocketIQ.Main.Services;

	internal class SaveReportPresenter
	{
		private SelectableItem itemFaults;
		private SelectableItem itemLiveData;
		private SelectableItem itemSpecifications;
		private SelectableItem itemTrip;

		/// <summary>
		/// This service is shared, so the selected module item set here is the same one other views
		/// read.
		/// </summary>
		private readonly ModuleService moduleService = RootWorkItem.Services.Get<ModuleService>();

		public SaveReportPresenter(ISaveReportView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.CancelClicked += View_CancelClicked;
			View.ContinueClicked += View_ContinueClicked;
			View.ItemSelectionChanged += View_ItemSelectionChanged;
			View.SelectedModuleItemChanged += View_SelectedModuleItemChanged;

			// All four sections start selected; activation may clear live data again.
			itemFaults = new SelectableItem(Strings.Faults, true);
			itemLiveData = new SelectableItem(Strings.LiveData, true);
			itemSpecifications = new SelectableItem(Strings.Specifications, true);
			itemTrip = new SelectableItem(Strings.Trip, true);
		}

		public ISaveReportView View { get; private set; }

		/// <summary>
		/// Receives the selections when Continue is pressed; if it is unset, Continue does nothing.
		/// </summary>
		public Action<ReportSelections> OnContinue { get; set; }

		public bool Faults
		{
			get { return itemFaults.Selected; }
			set { itemFaults.Selected = value; }
		}

		public bool LiveData
		{
			get { return itemLiveData.Selected; }
			set { itemLiveData.Selected = value; }
		}

		public bool Parameters { get; set; }

		public bool Specs
		{
			get { return itemSpecifications.Selected; }
			set { itemSpecifications.Selected = value; }
		}

		public bool Trip
		{
			get { return itemTrip.Selected; }
			set { itemTrip.Selected = value; }
		}

		private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
		{
			if (moduleService.SelectedModuleItem == null)
			{
				// Falls back to the first module item when none is selected yet.
				moduleService.SelectedModuleItem = moduleService.ModuleItems[0];
			}

			if (moduleService.SelectedModuleItem != null)
			{
				View.SetDisplayedModuleItems(moduleService.ModuleItems);
				View.SetSelectedModuleItem(moduleService.SelectedModuleItem);
			}
			// Live data is unchecked when the selected module has no data-list category, so it
			// cannot be reported without one.
			if (moduleService.SelectedModuleItem == null || moduleService.SelectedModuleItem.DataListCategory == null)
			{
				itemLiveData.Selected = false;
			}
			View.SetDisplayedItems(new SelectableItem[] { itemFaults, itemLiveData, itemSpecifications, itemTrip });

		}

		private void View_CancelClicked(object sender, EventArgs e)
		{
			NavigationService.ExitPrintSaveReportWorkflow();
		}

		private void View_ContinueClicked(object sender, EventArgs e)
		{
			if (OnContinue != null)
			{
				ReportSelections selections = new ReportSelections
				{
					Faults = itemFaults.Selected,
					LiveData = itemLiveData.Selected,
					Specifications = itemSpecifications.Selected,
					TripData = itemTrip.Selected
				};
				OnContinue(selections);
			}
		}

		private void View_ItemSelectionChanged(object sender, GenericEventArgs<SelectableItem> e)
		{
			if (e.Value.Text == Strings.LiveData && e.Value.Selected)
			{
				// Ticking live data without a category opens the category chooser; the tick stays
				// until OnCategorySelected checks the module again.
				if (moduleService.SelectedModuleItem.DataListCategory == null)
				{
					NavigationService.ShowChangeSessionView(CategoryType.DataList, null, OnCategorySelected);
				}
			}
			else if (e.Value.Text == Strings.Parameters && e.Value.Selected)
			{
				if (moduleService.SelectedModuleItem.ProgrammableCategory == null)
				{
					NavigationService.ShowChangeSessionView(CategoryType.ProgrammableParameters, null, OnCategorySelected);
				}
			}
			else if (e.Value.Text == Strings.Trip && e.Value.Selected)
			{
				// The trip item is pushed back to the view and its trip data is refreshed.
				View.UpdateItem(itemTrip);
				View.UpdateTripLifeData();
			}
		}

		private void View_SelectedModuleItemChanged(object sender, GenericEventArgs<ModuleItem> e)
		{
			moduleService.SelectedModuleItem = e.Value;
			// After switching modules, live data is unticked if the new module lacks a data-list
			// category.
			if (moduleService.SelectedModuleItem.DataListCategory == null)
			{
				itemLiveData.Selected = false;
				View.UpdateItem(itemLiveData);
			}
			
		}

		private void OnCategorySelected(CategoryType categoryType, Category category)
		{
			if (categoryType == CategoryType.DataList)
			{
				// This reads the module's category rather than the category argument. If the
				// module still has no data-list category, the item is cleared again.
				itemLiveData.Selected = moduleService.SelectedModuleItem.DataListCategory != null;
				View.UpdateItem(itemLiveData);
				if (itemLiveData.Selected)
				{
					View.UpdateLiveDataCategoryDatapoints();
				}
			}
		}
	}


}
