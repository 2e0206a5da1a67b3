/*
 * Shows SelectableItem entries as a plain touch menu and reports an activation by the row's text.
 * DisplayItems sets no Tag on the rows, so pocketList1_ItemActivate sends SelectedItem.Text as the
 * string in ItemActivate, and listeners must match on that text. Rows never show a selection box
 * or right arrow. Only the Enabled flag is copied from each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class ScanMenuView : PocketView, IScanMenuView
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanMenuView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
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
            // ScanMenuView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "ScanMenuView";
            this.ResumeLayout(false);

        }

        private IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;
        #endregion


        public event EventHandler<GenericEventArgs<string>> ItemActivate;


        public ScanMenuView()
        {
            InitializeComponent();

            this.pocketList1.Font = PocketIq2Style.MenuListItemFont;
            this.pocketList1.ItemHeight = 100;
        }

        /// <summary>
        /// Only the text is sent, so two rows with the same text cannot be told apart by a
        /// listener.
        /// </summary>
        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            string selectedScanOption = pocketList1.SelectedItem.Text;
            if (ItemActivate != null)
            {
                ItemActivate(this, new GenericEventArgs<string>(selectedScanOption));
            }
        }

        /// <summary>
        /// Clear runs first, so each call replaces the previous menu. The items' SubText is not
        /// shown in this view.
        /// </summary>
        public void DisplayItems(IEnumerable<SelectableItem> items)
        {
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();
            PocketListItem pocketListItem;
            foreach (SelectableItem si in items)
            {
                pocketListItem = new PocketListItem(si.Text);
                pocketListItem.Enabled          = si.Enabled;
                pocketListItem.ShowSelectionBox    = false;
                pocketListItem.ShowRightArrow      = false;
                pocketList1.Items.Add(pocketListItem);

            }

            pocketList1.EndUpdate();
        }
    }
}
