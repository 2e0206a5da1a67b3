/*
 * Lists SelectableItem entries in a touch list and reports the one the user activates.
 * DisplayItems builds one row per item and stores the item itself in the row's Tag.
 * pocketList1_ItemActivate reads that Tag back and raises ItemActivate with it, so listeners get
 * the original object rather than the row text. Rows of disabled items show no right arrow, and
 * each row shows the item's SubText under its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class DateTimeView : PocketView, IDateTimeView
    {
        public event EventHandler<GenericEventArgs<SelectableItem>> ItemActivate;

        #region Designer Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeView));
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
            this.pocketList1.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.ItemActivate += new System.EventHandler(this.pocketList1_ItemActivate);
            // 
            // DateTimeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "DateTimeView";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private IContainer components = null;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;
        #endregion


        public DateTimeView()
        {
            InitializeComponent();

            pocketList1.Font = PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 120;
        }

        /// <summary>
        /// The Tag is cast with as, so a row whose Tag is not a SelectableItem is passed on as
        /// null.
        /// </summary>
        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            SelectableItem selectedScanOption = pocketList1.SelectedItem.Tag as SelectableItem;
            if (ItemActivate != null)
            {
                ItemActivate(this, new GenericEventArgs<SelectableItem>(selectedScanOption));
            }
        }

        /// <summary>
        /// Clear runs before any row is added, so each call replaces the previous rows instead of
        /// appending to them. An empty sequence leaves the list empty. BeginUpdate and EndUpdate
        /// bracket the whole rebuild.
        /// </summary>
        public void DisplayItems(IEnumerable<SelectableItem> items)
        {
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();
            PocketListItem pocketListItem;
            foreach (SelectableItem si in items)
            {
                pocketListItem = new PocketListItem(si.Text);
                pocketListItem.Enabled        = si.Enabled;
                pocketListItem.ShowSelectionBox  = false;
                pocketListItem.ShowRightArrow    = si.Enabled;
                pocketListItem.ShowSubText       = true;
                pocketListItem.SubFont           = PocketIq2Style.DefaultListItemSubFont;
                pocketListItem.SubText           = si.SubText;
                // Keeping the source item here is what lets pocketList1_ItemActivate hand the same
                // object back to listeners.
                pocketListItem.Tag               = si;
                this.pocketList1.Items.Add(pocketListItem);
            }

            pocketList1.EndUpdate();
        }
    }
}
