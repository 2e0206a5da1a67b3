/*
 * Shows three application-management choices and sends the one the user activates to a navigation
 * call. The constructor subscribes to the view's events. Each activation of the view rebuilds the
 * list. Item activation compares the item's text with the same strings used to build that list.
 */
namespace Dorvodor.PocketIQ.Main.Views
{
	using System;
	using OpenNETCF.IoC;
	using Dorvodor.PocketIQ.Main.Model;
	using Dorvodor.PocketIQ.Main.Services;



	internal class ManageApplicationsPresenter
	{

		public ManageApplicationsPresenter(IManageApplicationsView view)
		{
			View = view;
			View.Activated += View_Activated;
			View.ItemActivate += View_ItemActivate;
		}

		public IManageApplicationsView View { get; private set; }


		private void View_Activated(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void View_ItemActivate(object sender, GenericEventArgs<string> e)
		{
			// Items are matched by their display text, so an item whose text equals none of the
			// three strings does nothing.
			if (e.Value == Strings.InstallApplications)
			{
				NavigationService.ShowInstallApplicationsView();
			}
			else if (e.Value == Strings.ActivateApplications)
			{
				NavigationService.StartActivateApplicationsWorkflow();
			}
			else if (e.Value == Strings.UninstallApplications)
			{
				NavigationService.ShowUninstallApplicationsView();
			}
		}

		private void UpdateView()
		{
			SelectableItem[] items = new SelectableItem[]
			{
				new SelectableItem(Strings.InstallApplications), 
				new SelectableItem(Strings.ActivateApplications), 
				new SelectableItem(Strings.UninstallApplications),
			};
			View.DisplayItems(items);
		}
	}


}
