/*
 * Shows a report-saving screen where the user ticks report items and picks a module, and passes
 * each action out as an event for a listener to handle. Data comes back in through the
 * ISaveReportView setters and update methods, which rebuild or patch the checkboxes and combo box
 * entries. Continue is enabled only while at least one checkbox is ticked. Live parameter values
 * are fetched by subscribing the selected category's report datapoints, blocking until five
 * seconds have passed since subscribing, then unsubscribing every module, with a progress dialog
 * shown around the work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.Services;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.PocketIQ.Main.Services;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class SaveReportView : PocketView, ISaveReportView
    {
        /// <summary>
        /// Milliseconds that datapoint subscriptions are left running before DelayBeforeUnsubscribe
        /// lets the unsubscribe step go ahead.
        /// </summary>
        private const int ParameterUpdateDelay = 5000;
        /// <summary>
        /// Environment.TickCount taken just after subscribing; DelayBeforeUnsubscribe measures the
        /// wait from this value.
        /// </summary>
        private int subscribedStartTime;
        
        public SaveReportView()
        {
            InitializeComponent();
            pocketComboBoxModules.ItemHeight = 100;
        }

        [ServiceDependency]
        private ModuleService ModuleService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        private Category selectedCategory;

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        /// <summary>
        /// Recomputes the Continue button state each time the view becomes active.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            UpdateView();
        }

        /// <summary>
        /// Runs synchronously and blocks the calling thread for up to ParameterUpdateDelay. The
        /// order matters: the subscribe step records the start time, the delay waits against that
        /// time, and only then are all modules unsubscribed. The dialog is shown through Invoke so
        /// that it runs on the control's UI thread.
        /// </summary>
        public void UpdateLiveDataCategoryDatapoints()
        {
            Invoke(new Action(() => TaskDialogService.Show(Strings.Print_GettingParameters)));

            // If the selected module has no datapoint category, nothing is subscribed, but the
            // start time is still recorded, so the full five-second wait and the unsubscribe step
            // still run.
            selectedCategory = ModuleService.SelectedModuleItem.DataListCategory;

            SubscribePrintDatapoints();
            DelayBeforeUnsubscribe();
            UnsubscribeCurrentDatapoints();

            TaskDialogService.Hide();
        }

        /// <summary>
        /// Uses the same dialog pattern; GetTripData runs to completion between Show and Hide.
        /// </summary>
        public void UpdateTripLifeData()
        {
            Invoke(new Action(() => TaskDialogService.Show(Strings.Print_GettingTripData)));

            ModuleService.GetTripData();

            TaskDialogService.Hide();
        }

        private void SubscribeCategoryDatapoints(Category category)
        {
            // Categories that are null or not of the Datapoints type are skipped without error.
            if (category != null && category.Type == CategoryType.Datapoints)
            {
                // Only datapoints flagged as usable in a report and with a value formatter
                // assigned are requested.
                var datapoints = category.GetDatapoints(DatapointAttributes.CanBeUsedInReport | DatapointAttributes.ValueFormatterAssigned, true, true);
                category.Select();
                category.Module.SubscribeDatapoints(datapoints);
            }
        }

        private void SubscribePrintDatapoints()
        {
            SubscribeCategoryDatapoints(selectedCategory);

            subscribedStartTime = Environment.TickCount;
        }

        private void DelayBeforeUnsubscribe()
        {
            // don't try and unsubscribe before subscriptions have been starting for a reasonable length of time (5 seconds)
            int delay = Environment.TickCount - (subscribedStartTime + ParameterUpdateDelay);
            // The delay is negative while the window is still open. For example, with a subscribe
            // at tick 1000 and the check at tick 3000, the delay is 3000 - 6000 = -3000, so the
            // thread sleeps 3000 ms. Once 5000 ms or more have passed, there is no sleep.
            if (delay < 0)
            {
                System.Threading.Thread.Sleep(delay * -1);
            }
        }

        private void UnsubscribeCurrentDatapoints()
        {
            // Clears subscriptions on every module the client knows, not only the module of the
            // category that was subscribed.
            foreach (Module module in XvdsClient.Modules)
            {
                module.UnsubscribeDatapoints();
            }
        }

        /// <summary>
        /// By the time this runs, the checkbox already holds its new Checked value, so UpdateView
        /// sees the current state. The tagged item is updated before the event is raised, so
        /// handlers read the new selection.
        /// </summary>
        private void checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateView();

            var pocketCheckBox = (PocketCheckBox)sender;

            var selectableItem = (SelectableItem)pocketCheckBox.Tag;
            selectableItem.Selected = pocketCheckBox.Checked;

            if (ItemSelectionChanged != null)
            {
                ItemSelectionChanged(this, new GenericEventArgs<SelectableItem>(selectableItem));
            }
        }

        private void pocketButtonContinue_Click(object sender, EventArgs e)
        {
            OnContinueClicked(EventArgs.Empty);
        }

        private void pocketButtonCancel_Click(object sender, EventArgs e)
        {
            OnCancelClicked(EventArgs.Empty);
        }

        private void pocketComboBoxModules_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A value of -1 means nothing is selected; the guard avoids dereferencing a missing
            // SelectedItem.
            if (pocketComboBoxModules.SelectedIndex != -1)
            {
                var moduleItem = (ModuleItem)pocketComboBoxModules.SelectedItem.Tag;
                OnSelectedModuleItemChanged(new GenericEventArgs<ModuleItem>(moduleItem));
            }
        }

        private void OnCancelClicked(EventArgs e)
        {
            if (CancelClicked != null)
            {
                CancelClicked(this, e);
            }
        }

        private void OnContinueClicked(EventArgs e)
        {
            if (ContinueClicked != null)
            {
                ContinueClicked(this, e);
            }
        }

        private void OnSelectedModuleItemChanged(GenericEventArgs<ModuleItem> e)
        {
            if (SelectedModuleItemChanged != null)
            {
                SelectedModuleItemChanged(this, e);
            }
        }

        /// <summary>
        /// Looks only at panel1's direct children, where SetDisplayedItems places the generated
        /// checkboxes.
        /// </summary>
        private bool ContainsCheckedCheckbox()
        {
            foreach (Control control in panel1.Controls)
            {
                var pocketCheckBox = control as PocketCheckBox;
                if (pocketCheckBox != null && pocketCheckBox.Checked)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateView()
        {
            pocketButtonContinue.Enabled = ContainsCheckedCheckbox();
        }

        #region ISaveReportView Members

        public event EventHandler CancelClicked;

        public event EventHandler ContinueClicked;

        public event EventHandler<GenericEventArgs<SelectableItem>> ItemSelectionChanged;

        public event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;

        /// <summary>
        /// Walks the list backwards because a disposed control is removed from its parent's
        /// Controls collection. Going backwards keeps the remaining indices valid. The combo box
        /// and buttons are not checkboxes and stay in place.
        /// </summary>
        public void SetDisplayedItems(IEnumerable<SelectableItem> items)
        {
            for (int i = panel1.Controls.Count - 1; i >= 0; i--)
            {
                var pocketCheckBox = panel1.Controls[i] as PocketCheckBox;
                if (pocketCheckBox != null)
                {
                    pocketCheckBox.Dispose();
                }
            }

            // The first checkbox sits at (40, 100) and each next one is 100 pixels lower, so the
            // third lands at Y = 300. The width leaves a 40-pixel left margin and a 10-pixel right
            // margin.
            var point = new Point(40, 100);
            foreach (SelectableItem item in items)
            {
                var pocketCheckBox = new PocketCheckBox();
                pocketCheckBox.Checked = item.Selected;
                pocketCheckBox.Enabled = item.Enabled;
                pocketCheckBox.Location = point;
                pocketCheckBox.Size = new Size(panel1.Width - 10 - 40, 50);
                pocketCheckBox.Tag = item;
                pocketCheckBox.Text = item.Text;
                // The handler is attached after Checked is set, so the initial state does not
                // raise ItemSelectionChanged.
                pocketCheckBox.CheckStateChanged += checkBox_CheckStateChanged;

                panel1.Controls.Add(pocketCheckBox);
                point = new Point(point.X, point.Y + 100);
            }
        }

        public void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems)
        {
            // BeginUpdate and EndUpdate batch the repaint. The list is rebuilt from scratch, so
            // any earlier selection is dropped.
            pocketComboBoxModules.BeginUpdate();
            pocketComboBoxModules.Items.Clear();
            foreach (ModuleItem displayedModuleItem in displayedModuleItems)
            {
                var moduleItem = new PocketListItem(displayedModuleItem.Description);
                moduleItem.ShowSubText = true;
                moduleItem.SubText = displayedModuleItem.Module.ApplicationName;
                moduleItem.Tag = displayedModuleItem;
                pocketComboBoxModules.Items.Add(moduleItem);
            }
            pocketComboBoxModules.EndUpdate();
        }

        /// <summary>
        /// Matches on the underlying Module reference, not the ModuleItem, so a new wrapper for the
        /// same module finds the existing entry. If nothing matches, the current selection stays as
        /// it is.
        /// </summary>
        public void SetSelectedModuleItem(ModuleItem moduleItem)
        {
            foreach (PocketListItem pocketListItem in pocketComboBoxModules.Items)
            {
                var item = (ModuleItem)pocketListItem.Tag;
                if (item.Module == moduleItem.Module)
                {
                    pocketComboBoxModules.SelectedItem = pocketListItem;
                    break;
                }
            }
        }

        /// <summary>
        /// Matches the item by reference against each checkbox's Tag. An item that is not displayed
        /// is ignored.
        /// </summary>
        public void UpdateItem(SelectableItem item)
        {
            foreach (Control control in panel1.Controls)
            {
                var pocketCheckBox = control as PocketCheckBox;
                if (pocketCheckBox != null)
                {
                    var existingItem = (SelectableItem)pocketCheckBox.Tag;
                    if (existingItem == item)
                    {
                        pocketCheckBox.Enabled = item.Enabled;
                        pocketCheckBox.Checked = item.Selected;
                        pocketCheckBox.Text = item.Text;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replacing the Tag makes later selection events carry the new ModuleItem. Only the main
        /// text is refreshed; the sub text set from ApplicationName stays as it was.
        /// </summary>
        public void UpdateModuleItem(ModuleItem moduleItem)
        {
            foreach (PocketListItem pocketListItem in pocketComboBoxModules.Items)
            {
                var item = (ModuleItem)pocketListItem.Tag;
                if (item.Module == moduleItem.Module)
                {
                    pocketListItem.Tag = moduleItem;
                    pocketListItem.Text = moduleItem.Description;
                    break;
                }
            }
        }

        #endregion

        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveReportView));
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.pocketButtonContinue = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonCancel = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketComboBoxModules = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            resources.ApplyResources(this.pocketHeader1, "pocketHeader1");
            this.pocketHeader1.Name = "pocketHeader1";
            // 
            // pocketButtonContinue
            // 
            resources.ApplyResources(this.pocketButtonContinue, "pocketButtonContinue");
            this.pocketButtonContinue.Name = "pocketButtonContinue";
            this.pocketButtonContinue.Click += new System.EventHandler(this.pocketButtonContinue_Click);
            // 
            // pocketButtonCancel
            // 
            resources.ApplyResources(this.pocketButtonCancel, "pocketButtonCancel");
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Style = Dorvodor.PocketIQ.Controls.PocketButtonStyle.Transparent;
            this.pocketButtonCancel.Click += new System.EventHandler(this.pocketButtonCancel_Click);
            // 
            // pocketComboBoxModules
            // 
            resources.ApplyResources(this.pocketComboBoxModules, "pocketComboBoxModules");
            this.pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.pocketComboBoxModules.Name = "pocketComboBoxModules";
            this.pocketComboBoxModules.SelectionChangeCommitted += new System.EventHandler(this.pocketComboBoxModules_SelectionChangeCommitted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketComboBoxModules);
            this.panel1.Controls.Add(this.pocketButtonCancel);
            this.panel1.Controls.Add(this.pocketButtonContinue);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // SaveReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "SaveReportView";
            resources.ApplyResources(this, "$this");
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketButton pocketButtonContinue;
        private PocketButton pocketButtonCancel;
        private PocketComboBox pocketComboBoxModules;
        /// <summary>
        /// Holds the designer controls as well as the generated checkboxes, which is why the code
        /// that scans it filters by control type.
        /// </summary>
        private Panel panel1;
    }
}
