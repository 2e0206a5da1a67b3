/*
 * Shows a header over a list of printers, one row per printer in the order the presenter passes
 * them, and turns a tap on a row into an ItemActivate event carrying that row's text. DisplayItems
 * replaces the whole list each time it is called, so the presenter rebuilds the rows rather than
 * patching them.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Common;
using Dorvodor.PocketIQ.Controls;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Lists the printers, default first and marked, followed by the action entries the
    /// presenter adds. ItemActivate carries the name of the activated row.
    /// </summary>
    public class PrintersView : PocketView, IPrintersView
    {
        /// <summary>
        /// Stays null, since InitializeComponent never assigns it, which is why Dispose checks for
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketPrinterList pocketPrinterList1;

        public PrintersView()
        {
            InitializeComponent();

            // Applied after InitializeComponent, which is what creates the list.
            pocketPrinterList1.Font = PocketIq2Style.MenuListItemFont;
            pocketPrinterList1.ItemHeight = 100;
        }

        #region Event Handlers

        private void pocketPrinterList1_ItemActivate(object sender, EventArgs e)
        {
            PocketPrinterListItem item = pocketPrinterList1.SelectedItem;
            // With no selected row or no subscriber the activation is dropped; the event carries
            // the row text, which DisplayItems set to the printer name, not the Printer kept in
            // Tag.
            if ((item != null) && (ItemActivate != null))
            {
                ItemActivate(this, new GenericEventArgs<string>(item.Text));
            }
        }

        #endregion

        #region IPrintersView Members

        public event EventHandler<GenericEventArgs<string>> ItemActivate;

        public void DisplayItems(IEnumerable<Printer> items)
        {
            pocketPrinterList1.BeginUpdate();
            // Cleared before refilling, so an empty sequence leaves an empty list; items itself
            // must not be null, or the foreach throws.
            pocketPrinterList1.Items.Clear();

            foreach (Printer printer in items)
            {
                PocketPrinterListItem item = pocketPrinterList1.Items.Add(printer.Name);
                item.IsDefault = printer.IsDefault;
                item.ShowRightArrow = true;
                item.Tag = printer;
            }

            pocketPrinterList1.EndUpdate();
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
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketPrinterList1 = new Dorvodor.PocketIQ.Controls.PocketPrinterList();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Printers";
            // 
            // pocketPrinterList1
            // 
            this.pocketPrinterList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pocketPrinterList1.Location = new System.Drawing.Point(0, 60);
            this.pocketPrinterList1.Name = "pocketPrinterList1";
            this.pocketPrinterList1.Size = new System.Drawing.Size(720, 1040);
            this.pocketPrinterList1.ItemActivate += new System.EventHandler(this.pocketPrinterList1_ItemActivate);
            // 
            // PrintersView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketPrinterList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "PrintersView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
