using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.PocketIQ.Main.Views
{
    /// <summary>
    /// Lists the installed vehicle applications and lets the user uninstall one.
    /// </summary>
    public class UninstallApplicationsView : PocketView, IUninstallApplicationsView
    {
        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketList pocketList;
        private PocketButton pocketButtonUninstall;
        private Panel panel1;

        /// <summary>
        /// Initializes a new instance of the <see cref="UninstallApplicationsView"/> class.
        /// </summary>
        public UninstallApplicationsView() : base()
        {
            InitializeComponent();

            // Set after InitializeComponent so these values override whatever the resources
            // applied to the list.
            pocketList.Font = PocketIq2Style.MenuListItemFont;
            pocketList.ItemHeight = 100;
        }

        /// <summary>
        /// Occurs when [uninstall item].
        /// </summary>
        public event EventHandler<GenericEventArgs<VehicleApplication>> UninstallItem = delegate { };


        /// <summary>
        /// Called when [activated].
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            // Re-evaluates the Uninstall button each time the view is shown, because the list may
            // have been rebuilt while it was inactive.
            UpdateView();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the pocketList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void pocketList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Handles the Click event of the pocketButtonUninstall control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void pocketButtonUninstall_Click(object sender, EventArgs e)
        {
            // SelectedItem is assumed non-null here; UpdateView enables the button only while a
            // selected item has a non-null tag. The as-cast still yields null for a tag of another
            // type, and that null is passed on.
            var val = pocketList.SelectedItem.Tag as  VehicleApplication;
            // The event is initialised with an empty delegate, so it is never null and needs no
            // check before raising.
            UninstallItem(this, new GenericEventArgs<VehicleApplication>(val));
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void UpdateView()
        {
            // The index test must come first: && short-circuits, so SelectedItem is not read when
            // nothing is selected.
            pocketButtonUninstall.Enabled = (pocketList.SelectedIndex != -1 && pocketList.SelectedItem.Tag != null);
        }

        #region IUninstallApplicationsView Members

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return pocketHeader1.Text; }
        }

        #endregion

        #region IUninstallApplicationsView Members


        /// <summary>
        /// Displays the available applications
        /// </summary>
        /// <param name="items">The items.</param>
        public void DisplayItems(IEnumerable<SelectableItem> items)
        {
            // The items may arrive from a non-UI thread. Invoke runs the rebuild on the UI thread
            // and blocks the caller until it finishes.
            if(InvokeRequired) 
            {
                Action action = () => DisplayItemsUI(items);
                Invoke(action);
            }
            else 
            {
                DisplayItemsUI(items);
            }
        }

        private void DisplayItemsUI(IEnumerable<SelectableItem> items)
        {
            pocketList.BeginUpdate();
            // Clearing first keeps repeated calls from appending duplicates; an empty sequence
            // leaves an empty list and a disabled button.
            pocketList.Items.Clear();

            foreach (var appValue in items)
            {
                var item = new PocketListItem(appValue.Text);
                item.Tag = appValue.Tag;
                item.Enabled = appValue.Enabled;
                item.ShowSelectionBox = false;
                item.ShowRightArrow = false;
                // Needed for the version line below to be drawn at all.
                item.ShowSubText = true;
                item.SubFont = PocketIq2Style.DefaultListItemSubFont;
                var applItem = item;

                var itemTag = appValue.Tag as VehicleApplication;
                if (itemTag != null)
                {
                    // Only VehicleApplication tags get a version line, e.g. Version "2.1" shows as
                    // "v.2.1"; other items show no sub-text.
                    applItem.SubText = string.Format("v.{0}", itemTag.Version);
                }
                pocketList.Items.Add(applItem);
            }
            pocketList.EndUpdate();
            // The rebuild replaces the selected item, so the button state is recomputed.
            UpdateView();
        }
        #endregion

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallApplicationsView));
            pocketHeader1 = new PocketHeader();
            pocketList = new PocketList();
            pocketButtonUninstall = new PocketButton();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(pocketHeader1, "pocketHeader1");
            pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketList
            // 
            resources.ApplyResources(pocketList, "pocketList");
            pocketList.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            pocketList.GridLines = true;
            pocketList.HideSelection = false;
            pocketList.Name = "pocketList";
            pocketList.SelectedIndexChanged += new EventHandler(pocketList_SelectedIndexChanged);
            // 
            // pocketButtonUninstall
            // 
            resources.ApplyResources(pocketButtonUninstall, "pocketButtonUninstall");
            pocketButtonUninstall.Name = "pocketButtonUninstall";
            pocketButtonUninstall.Click += new EventHandler(pocketButtonUninstall_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(pocketButtonUninstall);
            panel1.Controls.Add(pocketList);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // UninstallApplicationsView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(panel1);
            Controls.Add(pocketHeader1);
            Name = "UninstallApplicationsView";
            resources.ApplyResources(this, "$this");
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
