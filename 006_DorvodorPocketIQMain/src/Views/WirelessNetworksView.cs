/*
 * Shows wireless networks as NetworkItem rows and forwards two user actions.
 * DisplayWirelessNetworks rebuilds the list, stores each NetworkItem in its row's Tag, converts
 * the signal strength and restores the selection marked by IsSelected. Activating a row raises
 * ItemActivate with the stored NetworkItem. Changing the selection raises SelectedItemChanged with
 * the row's text, or null when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class WirelessNetworksView : PocketView, IWirelessNetworksView
    {
        #region IWirelessNetworksView Members

        public event EventHandler<GenericEventArgs<NetworkItem>> ItemActivate;
        public event EventHandler<GenericEventArgs<string>> SelectedItemChanged;
        public WirelessNetworksView()
        {
            InitializeComponent();

            this.pocketNetworkList.Font = PocketIq2Style.MenuListItemFont;
            this.pocketNetworkList.ItemHeight = 100;
        }


        /// <summary>
        /// The Tag is read only when a handler is attached. A Tag that is not a NetworkItem reaches
        /// listeners as null.
        /// </summary>
        private void pocketNetworkList_ItemActivate(object sender, EventArgs e)
        {
            if (ItemActivate != null)
            {
                NetworkItem itemData = this.pocketNetworkList.SelectedItem.Tag as NetworkItem;
                ItemActivate(this, new GenericEventArgs<NetworkItem>(itemData));
            }
        }

        /// <summary>
        /// A SelectedIndex of -1 means no row is selected, so SelectedItem is not read in that case
        /// and null is sent instead.
        /// </summary>
        private void pocketNetworkList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedItemChanged != null)
            {
                if (this.pocketNetworkList.SelectedIndex == -1)
                {
                    SelectedItemChanged(this, new GenericEventArgs<string>(null));
                    return;
                }
                SelectedItemChanged(this, new GenericEventArgs<string>(this.pocketNetworkList.SelectedItem.Text));
            }
        }

        /// <summary>
        /// Clear runs first, so each call replaces the whole list. BeginUpdate and EndUpdate
        /// bracket the rebuild.
        /// </summary>
        public void DisplayWirelessNetworks(System.Collections.Generic.IEnumerable<Dorvodor.PocketIQ.Main.Model.NetworkItem> items)
        {
            pocketNetworkList.BeginUpdate();
            pocketNetworkList.Items.Clear();

            PocketNetworkListItem pocketListItem;
            foreach (NetworkItem networkItem in items)
            {
                pocketListItem                  = new PocketNetworkListItem(networkItem.Text);
                pocketListItem.ShowRightArrow     = true;
                // Halves the model value and subtracts 100. For example, 100 becomes 100 / 2 - 100
                // = -50, and 0 becomes -100.
                pocketListItem.SignalStrength      = (networkItem.SignalStrength / 2) - 100;
                pocketListItem.IsSecure          = networkItem.IsSecure;
                pocketListItem.IsConnected          = networkItem.IsConnected;
                pocketListItem.Tag                  = networkItem;
                // The entry whose text equals Strings.AddWirelessNetwork is marked as a label row
                // instead of a network row, and it still keeps its Tag.
                if (networkItem.Text == Strings.AddWirelessNetwork)
                {
                    pocketListItem.IsLabel = true;
                }
                pocketNetworkList.Items.Add(pocketListItem);
                // The selection is set only after the row has been added, so the list already
                // contains the row it is told to select.
                if (networkItem.IsSelected)
                {
                    pocketNetworkList.SelectedItem = pocketListItem;
                }
            }

            pocketNetworkList.EndUpdate();
        }
        #endregion

        #region Designer Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dorvodor.PocketIQ.Main.Views.WirelessNetworksView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketNetworkList = new Dorvodor.PocketIQ.Controls.PocketNetworkList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketNetworkList
            // 
            resources.ApplyResources(this.pocketNetworkList, "pocketNetworkList");
            this.pocketNetworkList.Name = "pocketNetworkList";
            this.pocketNetworkList.SelectedItem = null;
            this.pocketNetworkList.ItemActivate += new System.EventHandler(this.pocketNetworkList_ItemActivate);
            this.pocketNetworkList.SelectedIndexChanged += new System.EventHandler(this.pocketNetworkList_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketNetworkList);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // WirelessNetworksView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "WirelessNetworksView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private PocketHeader pocketHeader1;
        private PocketNetworkList pocketNetworkList;
        private Panel panel1;
        private IContainer components = null;
        #endregion
    }
}
