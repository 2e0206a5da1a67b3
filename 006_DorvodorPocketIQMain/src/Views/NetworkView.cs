/*
 * A Windows Forms view that lists network items as two-line entries and shows an internet
 * connection status label. DisplayItems rebuilds the list, keeping each NetworkItem in its entry's
 * Tag. UpdateNetworkItem later finds an entry by matching Text against that Tag and changes only
 * its sub text. Activating an entry raises ItemActivate with the entry's text, and setting
 * ConnectedToInternet restyles the status label through UpdateView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;

using System.Collections.Generic;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class NetworkView : PocketView, INetworkView
    {
        private System.ComponentModel.IContainer components ;
        private Dorvodor.PocketIQ.Controls.PocketHeader pocketHeader1;
        private Dorvodor.PocketIQ.Controls.PocketList pocketList1;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelInternetConnection;
        private Dorvodor.PocketIQ.Controls.PocketLabel pocketLabelInternetConnectionStatus;
        private System.Windows.Forms.Panel panel1;

        public NetworkView()
        {
            this.InitializeComponent();
            pocketList1.Font = PocketIq2Style.MenuListItemFont;     //Small font because we draw 2 lines of text in this list control
            pocketList1.ItemHeight = 120;
        }
        private bool connectedToInternet;

        #region Update
        public bool ConnectedToInternet
        {
            set
            {
                // Only a change of value redraws the status label. Assigning false before any true
                // therefore leaves the label as the designer set it: red, with the "Not connected"
                // text of its resources.
                if (value != connectedToInternet)
                {
                    connectedToInternet = value;
                    UpdateView();
                }
            }
            get
            {
                return connectedToInternet;
            }
        }

        /// <summary>
        /// Derives both the colour and the text of the status label from the stored field alone, so
        /// one call fully sets the label.
        /// </summary>
        private void UpdateView()
        {
            if (connectedToInternet)
            {
               pocketLabelInternetConnectionStatus.ForeColor = Color.Green;
                pocketLabelInternetConnectionStatus.Text = Strings.Connected;
            }
            else
            {
                pocketLabelInternetConnectionStatus.ForeColor = Color.Red;
                pocketLabelInternetConnectionStatus.Text = Strings.NotConnected;
            }
        }

        #endregion
        /// <summary>
        /// Backing delegate for the custom ItemActivate accessors; it is null while nobody
        /// subscribes, hence the null check before invoking it.
        /// </summary>
        private EventHandler<GenericEventArgs<string>> itemActivateHandler;
        private void pocketList1_ItemActivate(Object sender, EventArgs e)
        {

            // The event carries the selected entry's display text, not the NetworkItem kept in its
            // Tag.
            string item = pocketList1.SelectedItem.Text;
                if (itemActivateHandler != null)
                {
                    itemActivateHandler(this, new GenericEventArgs<string>(item));
                }
        }
        public event EventHandler<GenericEventArgs<string>> ItemActivate
        {
            add
            {
                itemActivateHandler += value;
            }
            remove
            {

                itemActivateHandler -= value;
            }
        }

        #region Render
        public void DisplayItems(IEnumerable<NetworkItem> items)
        {
            // Bracketing the clear and refill with BeginUpdate and EndUpdate batches the changes;
            // an empty sequence leaves the list empty.
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();
            foreach (var item in items)
            {
                var li = new PocketListItem(item.Text);
                li.ShowSelectionBox = false;
                li.ShowRightArrow = true;
                li.ShowSubText = true;
                li.SubColor = Color.DarkBlue;
                li.SubFont = PocketIq2Style.MenuListItemSubFont;
                li.SubText = item.SubText;
                // The source item is kept here so UpdateNetworkItem can match entries by their
                // Text.
                li.Tag = item;
                this.pocketList1.Items.Add(li);
            }
            pocketList1.EndUpdate();

        }

        public void UpdateNetworkItem(NetworkItem networkItem)
        {
            foreach (PocketListItem li in pocketList1.Items)
            {
                var item = li.Tag as NetworkItem;
                // Only the first entry whose Text matches is updated because of the break, so with
                // duplicate texts later entries keep their old sub text; with no match nothing
                // changes.
                if (networkItem.Text == item.Text)
                {
                    li.SubText = networkItem.SubText;
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container only when called from Dispose, not from
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, position and texts come from the resources; the status label starts red.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
            this.pocketLabelInternetConnection = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.pocketLabelInternetConnectionStatus = new Dorvodor.PocketIQ.Controls.PocketLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList1
            // 
            resources.ApplyResources(this.pocketList1, "pocketList1");
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.ItemActivate += new System.EventHandler(this.pocketList1_ItemActivate);
            // 
            // pocketLabelInternetConnection
            // 
            resources.ApplyResources(this.pocketLabelInternetConnection, "pocketLabelInternetConnection");
            this.pocketLabelInternetConnection.BackColor = System.Drawing.Color.White;
            this.pocketLabelInternetConnection.Name = "pocketLabelInternetConnection";
            // 
            // pocketLabelInternetConnectionStatus
            // 
            resources.ApplyResources(this.pocketLabelInternetConnectionStatus, "pocketLabelInternetConnectionStatus");
            this.pocketLabelInternetConnectionStatus.BackColor = System.Drawing.Color.White;
            this.pocketLabelInternetConnectionStatus.ForeColor = System.Drawing.Color.Red;
            this.pocketLabelInternetConnectionStatus.Name = "pocketLabelInternetConnectionStatus";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketLabelInternetConnectionStatus);
            this.panel1.Controls.Add(this.pocketLabelInternetConnection);
            this.panel1.Controls.Add(this.pocketList1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // NetworkView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "NetworkView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
