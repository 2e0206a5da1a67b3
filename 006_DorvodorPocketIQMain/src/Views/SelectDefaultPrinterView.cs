/*
 * Lists printers, highlighting the default one in yellow, and reports the activated printer
 * through ItemActivate. InitializeComponent takes control layout from the resource manager, after
 * which the constructor sets the list font and 80-pixel rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.CE.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC;
using Dorvodor.PocketIQ.Common;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class SelectDefaultPrinterView : PocketView, ISelectDefaultPrinterView
    {
        /// <summary>
        /// Raised directly from the list's ItemActivate handler; there is no On... helper.
        /// </summary>
        private EventHandler<GenericEventArgs<Printer>> nItemActivate;
        public event EventHandler<GenericEventArgs<Printer>> ItemActivate
        {
            add { nItemActivate += value; }
            remove { nItemActivate -= value; }
        }

        private System.ComponentModel.IContainer components;

        PocketHeader pocketHeader1;
        PocketList pocketList1;

        public SelectDefaultPrinterView()
        {
            InitializeComponent();

            pocketList1.Font = PocketIq2Style.DefaultListItemFont;
            pocketList1.ItemHeight = 80;
        }

        #region Event Handlers

        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // Using as leaves printer null for any other Tag, and the event is still raised with
            // that null.
            Printer printer = pocketList1.SelectedItem.Tag as Printer;

            if (nItemActivate != null)
            {
                nItemActivate(this, new GenericEventArgs<Printer>(printer));
            }
        }

        #endregion

        #region ISelectDefaultPrinterView Members

        public void DisplayItems(IEnumerable<Printer> items)
        {
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();

            foreach (Printer printer in items)
            {
                PocketListItem item = new PocketListItem(printer.Name);
                // Non-default rows keep the item's own back color.
                item.BackColor = (printer.IsDefault) ? Color.Yellow : item.BackColor;
                item.Tag = printer;
                pocketList1.Items.Add(item);
            }

            pocketList1.EndUpdate();
        }

        #endregion

        #region Component Initialization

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDefaultPrinterView));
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
            // SetDefaultPrinterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "SetDefaultPrinterView";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
