/*
 * Turns the SelectableItem entries handed in through IAboutView into rows of an owner-drawn
 * PocketList, one row per entry, with no selection box. Each row copies the entry's text,
 * separator flag and sub-text and keeps the entry itself in Tag. The constructor styles the list
 * only after InitializeComponent, because the list field is created there.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Shows the details of the device and its applications as a read-only list.
    /// </summary>
    public class AboutView : PocketView, IAboutView
    {
        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;

        public AboutView()
        {
            InitializeComponent();

            pocketList1.Font = PocketIq2Style.DefaultListItemFont;
            // Base row height; with OwnerDrawVariable below, rows that carry sub-text are measured
            // rather than fixed at this value.
            pocketList1.ItemHeight = 100;
            // Rows are measured, so a two-line sub-text (version, then status) shows whole.
            pocketList1.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
        }

        #region IAboutView Members

        /// <summary>
        /// Rebuilds the list in the order given; items with sub-text show it on a second line.
        /// </summary>
        public void DisplayItems(IEnumerable<SelectableItem> items)
        {
            // Paired with EndUpdate at the end, so the clear and every add happen as one batch of
            // changes.
            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();

            foreach (SelectableItem item in items)
            {
                PocketListItem listItem = new PocketListItem(item.Text);
                listItem.ShowSelectionBox = false;
                listItem.ShowSeparator = item.ShowSeparator;
                // A null or empty SubText turns the second line off, so such rows show their main
                // text alone.
                listItem.ShowSubText = !string.IsNullOrEmpty(item.SubText);
                listItem.SubFont = PocketIq2Style.DefaultListItemSubFont;
                listItem.SubText = item.SubText;
                // The source SelectableItem rides on the row, so code reading the list can get
                // back to it.
                listItem.Tag = item;
                pocketList1.Items.Add(listItem);
            }

            pocketList1.EndUpdate();
        }

        #endregion

        #region Component Initialization

        /// <summary>
        /// Releases the designer container only on an explicit Dispose (disposing true), then
        /// always hands on to the base view.
        /// </summary>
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
            this.pocketList1 = new Dorvodor.PocketIQ.Controls.PocketList();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "About";
            // 
            // pocketList1
            // 
            this.pocketList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pocketList1.Location = new System.Drawing.Point(0, 60);
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.Size = new System.Drawing.Size(720, 1040);
            // 
            // AboutView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketList1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "AboutView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
