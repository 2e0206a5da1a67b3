/*
 * Shows a list of installable manifest items, each with a version line, and raises InstallItem
 * with the selected ManifestItem when the install button is clicked. UpdateView enables the button
 * only when the selected row's Tag is a ManifestItem. It runs on activation, on each selection
 * change and after every DisplayItems call. Subscribers attach through the InstallItem event,
 * which forwards to a private delegate field.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Entities;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Presenters;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Views
{
	public partial class InstallApplicationsView : PocketView, IInstallApplicationsView
	{
		/// <summary>
		/// Backing delegate for the public InstallItem event; it stays null until a handler is
		/// added.
		/// </summary>
		private EventHandler<GenericEventArgs<ManifestItem>> InstallItemRequested;

		public InstallApplicationsView()
		{
			InitializeComponent();
			pocketList.Font = PocketIq2Style.MenuListItemFont;
			pocketList.ItemHeight = 100;
		}

		public override void OnActivated()
		{
			base.OnActivated();
			UpdateView();
		}

		protected override void OnResize(EventArgs e)
		{
			if(pocketButtonInstall != null)
				pocketButtonInstall.Location = new System.Drawing.Point((Width - pocketButtonInstall.Width) / 2, pocketButtonInstall.Parent.Height - 10 - pocketButtonInstall.Height);
			base.OnResize(e);
		}

		private void pocketList_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void pocketButtonInstall_Click(object sender, EventArgs e)
		{
			// The item is read before the selection is cleared, so the event still carries it.
			ManifestItem manifestItem = pocketList.SelectedItem.Tag as ManifestItem;
			pocketList.SelectedItem = null;
			if(InstallItemRequested != null) InstallItemRequested(this, new GenericEventArgs<ManifestItem>(manifestItem));
		}

		private void UpdateView()
		{
			// A missing selection and a Tag that is not a ManifestItem are handled alike: both
			// leave the button disabled.
			var manifestItem = pocketList.SelectedItem != null ? pocketList.SelectedItem.Tag as ManifestItem : null;
			pocketButtonInstall.Enabled = manifestItem != null;
		}

		#region IInstallApplicationsView Members

		public event EventHandler<GenericEventArgs<ManifestItem>> InstallItem
		{
			add { InstallItemRequested += value; }
			remove { InstallItemRequested -= value; }
		}

		public void DisplayItems(IEnumerable<SelectableItem> items)
		{
			pocketList.BeginUpdate();
			pocketList.Items.Clear();
			foreach(var menuItem in items)
			{
				var tag = menuItem.Tag as ManifestItem;
				var item = new PocketListItem(menuItem.Text);
				item.Tag = menuItem.Tag;
				item.Enabled = menuItem.Enabled;
				item.ShowSelectionBox = false;
				item.ShowRightArrow = false;
				// Only rows tagged with a ManifestItem get a subtext, which is the Version
				// prefixed with "v".
				item.ShowSubText = tag != null ? true : false;
				item.SubText = tag != null ? string.Format("v{0}", tag.Version) : null;
				this.pocketList.Items.Add(item);
			}

			pocketList.EndUpdate();

			// The list was just cleared and refilled, so the button state is recomputed from the
			// new selection.
			UpdateView();
		}

		#endregion
	}
}
