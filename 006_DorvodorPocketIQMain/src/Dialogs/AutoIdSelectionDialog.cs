/*
 * Shows a multi-select list of the visible auto-ID modules and gathers the ones the user picks
 * into SelectedAutoIdItems. OnLoad resets the selection, moves chosen protocol/ECU combinations to
 * the top of the list, and tags each list row with its AutoIdItem. The selection-changed handler
 * then keeps the selection in step with the taps. It caps the number of critical top-level
 * modules, pulls in or drops a module's child modules together with it, and makes a Heavy Duty CAN
 * choice exclusive. UpdateView enables Load only while something is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Infrastructure.BusinessObjects;
using Dorvodor.PocketIQ.Infrastructure.Views;

namespace Dorvodor.PocketIQ.Main.Dialogs
{
    /// <summary>
    /// Callers set DisplayedAutoIdItems before the dialog loads and read SelectedAutoIdItems
    /// afterwards.
    /// </summary>
    public class AutoIdSelectionDialog : PocketDialog
    {
        #region Member Fields

        /// <summary>
        /// Caps only selected items that are critical, top-level (ParentModuleId 0) and visible;
        /// implicitly added child modules do not count.
        /// </summary>
        private const int MaxAutoIdItems = 6;

        private System.ComponentModel.IContainer components;
        private PocketHeader pocketHeader1;
        private PocketList pocketList1;
        private PocketLabel pocketLabelInstructions;
        private PocketButton pocketButtonLoad;
        private PocketButton pocketButtonCancel;
        private Panel panel1;

        /// <summary>
        /// Holds the tapped modules plus their family members, so it can hold more entries than the
        /// list shows selected.
        /// </summary>
        private List<AutoIdItem> selectedAutoIdItems;

        #endregion

        // Constructor
        public AutoIdSelectionDialog()
        {
            InitializeComponent();

            this.pocketLabelInstructions.Font     = PocketIq2Style.SubHeadingFont;
            this.pocketList1.Font                 = PocketIq2Style.MenuListItemFont;
            this.pocketList1.ItemHeight           = 100;  // Just arbitrarily selected, to not be small

            // OnLoad clears this list again, so every showing of the dialog starts with nothing
            // selected.
            this.selectedAutoIdItems = new List<AutoIdItem>();
        }


        #region Event Handling

        public List<AutoIdItem> DisplayedAutoIdItems { get; set; }

        /// <summary>
        /// Returns the live internal list rather than a copy.
        /// </summary>
        public List<AutoIdItem> SelectedAutoIdItems
        {
            get { return this.selectedAutoIdItems; }
        }


        #endregion

        #region Overriden Methods

        protected override void OnLoad(EventArgs e)
        {
            this.selectedAutoIdItems.Clear();
            
            this.pocketList1.BeginUpdate();
            
            this.pocketList1.Items.Clear();

            // With no DisplayedAutoIdItems the list stays empty and Load stays disabled.
            if (this.DisplayedAutoIdItems != null)
            {
                // Sorting runs over all items, including hidden ones, which are then skipped when
                // the rows are built.
                List<AutoIdItem> autoIdItems = SortAutoIdItems(this.DisplayedAutoIdItems);

                foreach (AutoIdItem autoId in autoIdItems)
                {
                    if (autoId.IsVisible)
                    {
                        // The Tag holds the AutoIdItem that every selection handler casts back
                        // from the row.
                        var item = new PocketListItem(autoId.EcuLongName)
                        {
                            ShowSubText = true,
                            SubFont     = PocketIq2Style.MenuListItemSubFont,
                            SubText     = autoId.ApplicationName,
                            Tag         = autoId
                        };

                        this.pocketList1.Items.Add(item);
                    }
                }
            }

            this.pocketList1.EndUpdate();

            // Sets the instruction text and the Load state for the just-cleared selection.
            UpdateView();

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Acts only on rows whose protocol is not Heavy Duty CAN: it disables them and deselects
        /// them, leaving only Heavy Duty CAN rows selectable.
        /// </summary>
        private void ClearAndDisableHeavyDutyItems()
        {
            foreach (PocketListItem item in this.pocketList1.Items)
            {
                var autoId = (AutoIdItem)item.Tag;

                // Heavy Duty can only be selected by itself
                if (autoId.Protocol != Protocol.HeavyDutyCan)
                {
                    item.Enabled = false;
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Re-enables every non-Heavy-Duty-CAN row. It does not restore their earlier selection.
        /// </summary>
        private void EnableHeavyDutyItems()
        {
            foreach (PocketListItem item in this.pocketList1.Items)
            {
                var autoId = (AutoIdItem)item.Tag;

                // Heavy Duty can only be selected by itself
                if (autoId.Protocol != Protocol.HeavyDutyCan)
                {
                    item.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Each flag set to false turns its filter off; with all three true an item must be
        /// critical, top-level and visible to be kept, and input order is preserved.
        /// </summary>
        private static List<AutoIdItem> GetAutoIdItems(IEnumerable<AutoIdItem> autoIdItems, bool criticalOnly, bool parentOnly, bool visibleOnly)
        {
            List<AutoIdItem> details = new List<AutoIdItem>();
            foreach (AutoIdItem autoIdItem in autoIdItems)
            {
                if (!criticalOnly || autoIdItem.IsCritical)
                {
                    if (!parentOnly || autoIdItem.ParentModuleId == 0)
                    {
                        if (!visibleOnly || autoIdItem.IsVisible)
                        {
                            details.Add(autoIdItem); // add this one to the list
                        }
                    }
                }
            }

            return details;
        }

        /// <summary>
        /// Matches children (nonzero ParentModuleId) that share the parent's FamilyIndex. If the
        /// given item is itself a child, it appears in its own result.
        /// </summary>
        private static List<AutoIdItem> GetFamilyAutoIdItems(IEnumerable<AutoIdItem> autoIdItems, AutoIdItem parentAutoIdItem)
        {
            List<AutoIdItem> familyItems = new List<AutoIdItem>();

            foreach (AutoIdItem autoIdItem in autoIdItems)
            {
                if ((autoIdItem.ParentModuleId != 0) && (autoIdItem.FamilyIndex == parentAutoIdItem.FamilyIndex))
                {
                    familyItems.Add(autoIdItem);
                }
            }

            return familyItems;
        }


        /// <summary>
        /// Only the first two groups move every match; each later group moves at most its first
        /// match. For example [A(Obd2,0x01), B(Obd2,0x00), C(HeavyDutyCan)] becomes [B, C, A]: B in
        /// the first group, C in the HD CAN group, A in the EOBD group.
        /// </summary>
        private static List<AutoIdItem> SortAutoIdItems(List<AutoIdItem> autoIdItems)
        {
            // Find specific types of modules and put them at the top
            // in a certain order.

            List<AutoIdItem> newList = new List<AutoIdItem>(autoIdItems);
            List<AutoIdItem> sortedList = new List<AutoIdItem>();

            AutoIdItem[] items = null;
            
            // J1850 (OBD) General
            items = newList.ToArray();
            // Enumerating a snapshot array lets every match be removed from newList without
            // disturbing the loop.
            foreach (AutoIdItem item in items)
            {
                if (item.Protocol == Protocol.Obd2 && item.EcuId == 0x00)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                }
            }

            // J1850_ NISSAN Engine
            items = newList.ToArray();
            foreach (AutoIdItem item in items)
            {
                if (item.Protocol == Protocol.Diesel && item.EcuId == 0x80)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                }
            }


            // CJDD - Chrysler
            foreach (AutoIdItem item in newList)
            {
                // The break right after Remove stops enumerating newList once it has changed,
                // which a List enumerator would otherwise reject with an
                // InvalidOperationException.
                if (item.Protocol == Protocol.Cjdd && item.EcuId == 0x00)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }


            // HD CAN
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.HeavyDutyCan)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // EOBD 
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Obd2 && item.EcuId == 0x01)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // J2012 GM
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Diesel && item.EcuId == 0xAF)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // CAN 11-BIT
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Obd2 && item.EcuId == 0x0B)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // ISO9141 (Europe)
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Diesel && item.EcuId == 0x88)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // J2497 (PowerLine)
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Obd2 && item.EcuId == 0x03)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }

            // J1708
            foreach (AutoIdItem item in newList)
            {
                if (item.Protocol == Protocol.Diesel && item.EcuId == 0x82)
                {
                    sortedList.Add(item);
                    newList.Remove(item);
                    break;
                }
            }


            // Add the rest in their original order
            sortedList.AddRange(newList);
            // Anything not matched by a group keeps its relative input order after the promoted
            // items.
            return sortedList;
        }


        private void UpdateView()
        {
            this.pocketButtonLoad.Enabled = this.selectedAutoIdItems.Count > 0;
            // The instruction text is rebuilt on every update, although it depends only on the
            // constant.
            this.pocketLabelInstructions.Text = string.Format(Strings.AutoIdSelection_Instructions, AutoIdSelectionDialog.MaxAutoIdItems);
        }

        #endregion

        /// <summary>
        /// Runs for both selecting and deselecting a row and updates selectedAutoIdItems to match.
        /// </summary>
        private void pocketList1_ItemSelectionChanged(object sender, Dorvodor.IQ.TouchControls.TouchListItemSelectionChangedEventArgs e)
        {
            List<AutoIdItem> selectedMenuAutoIdItems = GetAutoIdItems(this.selectedAutoIdItems, true, true, true);
            // The limit is checked before the tapped item is added. With six critical top-level
            // items already chosen, any new selection is rejected, whether or not that item is
            // critical. Deselection always passes.
            if ((selectedMenuAutoIdItems.Count == AutoIdSelectionDialog.MaxAutoIdItems) && e.IsSelected)
            {
                MessageViewHelper.Show(string.Format(Strings.AutoIdSelection_MaxSelection, AutoIdSelectionDialog.MaxAutoIdItems),
                            Strings.AutoIdSelection_SelectModule, MessageViewButtons.Ok, MessageViewType.Exclamation);

                // Reverting the row and returning early leaves the selection and the Load state
                // untouched.
                e.Item.Selected = false;
                return;
            }

            AutoIdItem autoId = (AutoIdItem)((PocketListItem)e.Item).Tag;

            if (e.IsSelected)
            {
                // The Contains guard keeps a repeated selection event from adding duplicates or
                // pulling in the family again.
                if (!this.selectedAutoIdItems.Contains(autoId))
                {
                    this.selectedAutoIdItems.Add(autoId);

                    // Family members come from the full displayed set, so children can be selected
                    // even when they are hidden and never shown as rows.
                    List<AutoIdItem> familyAutoIdItems = GetFamilyAutoIdItems(this.DisplayedAutoIdItems, autoId);

                    foreach (AutoIdItem item in familyAutoIdItems)
                    {
                        if (!this.selectedAutoIdItems.Contains(item))
                        {
                            this.selectedAutoIdItems.Add(item);
                        }
                    }
                }

                // Heavy Duty CAN can only be selected by itself.
                if (autoId.Protocol == Protocol.HeavyDutyCan)
                {
                    // Once a Heavy Duty CAN item is chosen, all other protocols are disabled and
                    // deselected, so it stays the only kind of selection.
                    ClearAndDisableHeavyDutyItems();
                }
            }
            else
            {
                if (this.selectedAutoIdItems.Contains(autoId))
                {
                    this.selectedAutoIdItems.Remove(autoId);

                    // On deselection the family is searched in the current selection, so only
                    // children that were actually selected are removed.
                    List<AutoIdItem> familyAutoIdItems = GetFamilyAutoIdItems(this.selectedAutoIdItems, autoId);

                    foreach (AutoIdItem item in familyAutoIdItems)
                    {
                        this.selectedAutoIdItems.Remove(item);
                    }
                }

                if (autoId.Protocol == Protocol.HeavyDutyCan)
                {
                     // Deselecting a Heavy Duty CAN row makes the other protocols selectable
                     // again, even if another Heavy Duty CAN row is still selected.
                     EnableHeavyDutyItems();
                }
            }

            UpdateView();
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// MultiSelect on the list allows several modules to be chosen at once. Load and Cancel
        /// carry the OK and Cancel dialog results.
        /// </summary>
        private void InitializeComponent()
        {
            this.pocketHeader1 = new PocketHeader();
            this.pocketList1 = new PocketList();
            this.pocketLabelInstructions = new PocketLabel();
            this.pocketButtonLoad = new PocketButton();
            this.pocketButtonCancel = new PocketButton();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Module Selection";
            // 
            // pocketList1
            // 
            this.pocketList1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pocketList1.DrawMode = DrawMode.OwnerDrawVariable;
            this.pocketList1.GridLines = true;
            this.pocketList1.HideSelection = false;
            this.pocketList1.Location = new System.Drawing.Point(0, 62);
            this.pocketList1.MultiSelect = true;
            this.pocketList1.Name = "pocketList1";
            this.pocketList1.Size = new System.Drawing.Size(720, 849);
            this.pocketList1.TabIndex = 1;
            this.pocketList1.ItemSelectionChanged += new Dorvodor.IQ.TouchControls.TouchListItemSelectionChangedEventHandler(this.pocketList1_ItemSelectionChanged);
            // 
            // pocketLabelInstructions
            // 
            this.pocketLabelInstructions.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.pocketLabelInstructions.Location = new System.Drawing.Point(3, 6);
            this.pocketLabelInstructions.Name = "pocketLabelInstructions";
            this.pocketLabelInstructions.Size = new System.Drawing.Size(714, 50);
            this.pocketLabelInstructions.TabIndex = 2;
            this.pocketLabelInstructions.Text = "##";
            // 
            // pocketButtonLoad
            // 
            this.pocketButtonLoad.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.pocketButtonLoad.DialogResult = DialogResult.OK;
            this.pocketButtonLoad.Location = new System.Drawing.Point(365, 930);
            this.pocketButtonLoad.Name = "pocketButtonLoad";
            this.pocketButtonLoad.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonLoad.TabIndex = 4;
            this.pocketButtonLoad.Text = "Load";
            // 
            // pocketButtonCancel
            // 
            this.pocketButtonCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.pocketButtonCancel.DialogResult = DialogResult.Cancel;
            this.pocketButtonCancel.Location = new System.Drawing.Point(10, 930);
            this.pocketButtonCancel.Name = "pocketButtonCancel";
            this.pocketButtonCancel.Size = new System.Drawing.Size(345, 100);
            this.pocketButtonCancel.Style = PocketButtonStyle.Secondary;
            this.pocketButtonCancel.TabIndex = 5;
            this.pocketButtonCancel.Text = "Cancel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketButtonLoad);
            this.panel1.Controls.Add(this.pocketButtonCancel);
            this.panel1.Controls.Add(this.pocketLabelInstructions);
            this.panel1.Controls.Add(this.pocketList1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // AutoIdSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(720, 1100);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "AutoIdSelectionDialog";
            this.Text = "ModuleSelectionDialog";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
