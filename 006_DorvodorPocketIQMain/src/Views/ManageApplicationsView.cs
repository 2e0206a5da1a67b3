/*
 * Lists items by their text and raises ItemActivate with the activated row's text, so subscribers
 * identify the choice by that string. Rows keep the Enabled flag of their SelectableItem. Only
 * enabled rows show a right arrow. Handlers attach through the ItemActivate event, which forwards
 * to a private delegate field.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Presenters;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class ManageApplicationsView : PocketView, IManageApplicationsView
	{
		/// <summary>
		/// Backing delegate for the public ItemActivate event; it stays null until a handler is
		/// added.
		/// </summary>
		private EventHandler<GenericEventArgs<string>> ItemActivated;

		public ManageApplicationsView()
		{
			InitializeComponent();
			pocketList1.Font = PocketIq2Style.MenuListItemFont;
			pocketList1.ItemHeight = 100;
		}

		private void pocketList1_ItemActivate(object sender, EventArgs e)
		{
			// DisplayItems copies no Tag, so the displayed Text is the only key passed on.
			string s = pocketList1.SelectedItem.Text;
			if (ItemActivated != null) ItemActivated(this, new GenericEventArgs<string>(s));
		}

		#region IManageApplicationsView Members

		public event EventHandler<GenericEventArgs<string>> ItemActivate
		{
			add { ItemActivated += value; }
			remove { ItemActivated -= value; }
		}

		public void DisplayItems(IEnumerable<SelectableItem> items)
		{
			pocketList1.BeginUpdate();
			pocketList1.Items.Clear();
			foreach(var menuItem in items)
			{
				var newItem = new PocketListItem(menuItem.Text);
				newItem.Enabled = menuItem.Enabled;
				newItem.ShowSelectionBox = false;
				// The arrow is shown exactly when the row is enabled.
				newItem.ShowRightArrow = menuItem.Enabled;
				this.pocketList1.Items.Add(newItem);
			}

			pocketList1.EndUpdate();
		}

		#endregion
	}
}
