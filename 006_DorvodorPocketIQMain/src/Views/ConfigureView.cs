/*
 * Shows a list of strings as tappable menu rows and reports the text of the activated row through
 * ItemActivate. DisplayItems replaces the whole list on each call and wraps the rebuild in
 * BeginUpdate and EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
	/// <summary>A simple view to display a list of strings.</summary>
	public partial class ConfigureView : PocketView, IConfigureView
	{
		public ConfigureView()
		{
			InitializeComponent();

			pocketList1.Font = PocketIq2Style.MenuListItemFont;
			pocketList1.ItemHeight = 100;   // 96 DPI
		}

		private void pocketList1_ItemActivate(object sender, EventArgs e)
		{
			// Listeners receive the row's text, not its index.
			string text = pocketList1.SelectedItem.Text;

			if (ItemActivate != null)
			{
				ItemActivate(this, new GenericEventArgs<string>(text));
			}
		}

		#region IConfigureView Members
		public event EventHandler<GenericEventArgs<string>> ItemActivate;
		public void DisplayItems(IEnumerable<string> items)
		{
			pocketList1.BeginUpdate();
			// Clearing first means a second call replaces the rows instead of appending to them.
			pocketList1.Items.Clear();
			foreach (string item in items)
			{
				PocketListItem listItem = new PocketListItem(item);
				listItem.ShowSelectionBox = false;
				listItem.ShowRightArrow = true;
				pocketList1.Items.Add(listItem);
			}
			pocketList1.EndUpdate();
		}
		#endregion
	}
}
