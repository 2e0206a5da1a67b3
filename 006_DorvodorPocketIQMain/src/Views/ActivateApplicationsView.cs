/*
 * Shows a list of selectable entries and raises ActivateItem with the VehicleApplication tagged on
 * the selected row when the activate button is pressed. A caller fills the list through
 * DisplayItems. Every refill, selection change and view activation runs UpdateView, so the
 * button's enabled state follows the current selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public partial class ActivateApplicationsView : PocketView, IActivateApplicationsView
    {
        /// <summary>
        /// Raised only from the button click, and its argument is the selected row's Tag cast to
        /// VehicleApplication.
        /// </summary>
        public event EventHandler<GenericEventArgs<VehicleApplication>> ActivateItem;

        public ActivateApplicationsView()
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

        public void DisplayItems(IEnumerable<SelectableItem> items)
        {
            // BeginUpdate and EndUpdate wrap the clear-and-refill so the list is not redrawn for
            // each added row.
            pocketList.BeginUpdate();
            pocketList.Items.Clear();

            foreach (var vehicleApplication in items)
            {
                // Each row keeps the source item's Tag and Enabled state, with the selection box
                // and arrow hidden.
                var item = new PocketListItem(vehicleApplication.Text) { Tag = vehicleApplication.Tag, Enabled = vehicleApplication.Enabled, ShowSelectionBox = false, ShowRightArrow = false };
                pocketList.Items.Add(item);

            }

            pocketList.EndUpdate();
            // Re-checks the button against the rebuilt list.
            UpdateView();
        }

        private void pocketList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void pocketButtonActivate_Click(object sender, EventArgs e)
        {
            VehicleApplication item = pocketList.SelectedItem.Tag as VehicleApplication;
            if (ActivateItem != null)
            {
                ActivateItem(this, new GenericEventArgs<VehicleApplication>(item));
            }
        }

        private void UpdateView()
        {
            // The && order matters, because SelectedItem is read only after SelectedIndex shows
            // that a row is selected. A selected row whose Tag is null keeps the button disabled.
            pocketButtonActivate.Enabled = pocketList.SelectedIndex != -1 && pocketList.SelectedItem.Tag != null;
        }
    }
}
