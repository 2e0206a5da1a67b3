/*
 * Shows a combo box of module items above a list of categories and turns user picks into the
 * SelectedModuleItemChanged and CategorySelected events. The caller fills and edits both controls
 * through the IChangeSessionView members. Each fill, removal and selection ends in UpdateView,
 * which restacks the controls below the combo box and chooses between the category list and a grey
 * message. selectedModuleItem keeps the last committed module item, so committing the same item
 * again raises nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Graph;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    // Partial class with the filled out parts of the Visual Studio generated code
    public partial class ChangeSessionView : PocketView, IChangeSessionView
    {
        /// <summary>
        /// Compared by reference with the committed combo item. Cleared when the combo box is
        /// refilled or when this item is removed, so the next commit raises the event again.
        /// </summary>
        private ModuleItem selectedModuleItem;

        public ChangeSessionView()
        {
            // Fonts and item heights are set after InitializeComponent because the designer
            // creates the controls there.
            this.InitializeComponent();

            labelMessage.Font = PocketIq2Style.SubHeadingFont;
            pocketComboBoxModules.ItemHeight = 100;
            pocketLabelInstructions.Font = PocketIq2Style.SubHeadingFont;
            pocketList1.Font = PocketIq2Style.MenuListItemFont;
            pocketList1.ItemHeight = 100;
        }

        public event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged;
        public event EventHandler<GenericEventArgs<Category>> CategorySelected;

        protected virtual void OnCategorySelected(GenericEventArgs<Category> e)
        {
            if (CategorySelected != null)
            {
                CategorySelected(this, e);
            }
        }

        #region IChangeSessionView Members

        public string HeaderText
        {
            get
            {
                return pocketHeader1.Text;
            }
            set
            {
                pocketHeader1.Text = value;
            }
        }

        /// <summary>
        /// Finds the first list item whose Tag is the same Category reference and removes only that
        /// one; if none matches, nothing changes. UpdateView is not called, so visibility and the
        /// message are recomputed only on the next update.
        /// </summary>
        public void RemoveDisplayedCategory(Category category)
        {
            PocketListItem itemToRemove = null;
            Category itemCategory;

            foreach (PocketListItem item in pocketList1.Items)
            {
                itemCategory = (Category)item.Tag;
                if (category == itemCategory)
                {
                    itemToRemove = item;
                    break;
                }
            }

            if (itemToRemove != null)
            {
                pocketList1.Items.Remove(itemToRemove);
            }
        }

        public void RemoveDisplayedModuleItem(ModuleItem moduleItem)
        {
            PocketListItem itemToRemove = null;
            ModuleItem itemModuleItem;

            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
                itemModuleItem = item.Tag as ModuleItem;
                if (moduleItem == itemModuleItem)
                {
                    itemToRemove = item;
                    break;
                }
            }

            // Forgets the removed selection so that a later commit of any item is seen as a
            // change.
            if (selectedModuleItem == moduleItem)
            {
                selectedModuleItem = null;
            }

            if (itemToRemove != null)
            {
                pocketComboBoxModules.Items.Remove(itemToRemove);
            }

            this.UpdateView();
        }

        /// <summary>
        /// A null sequence leaves the list empty. BeginUpdate and EndUpdate bracket the refill, and
        /// UpdateView then hides the instructions and list if no categories were added.
        /// </summary>
        public void SetDisplayedCategories(IEnumerable<Category> displayedCategories)
        {
            pocketComboBoxModules.Focus();

            pocketList1.BeginUpdate();
            pocketList1.Items.Clear();
            if (displayedCategories != null)
            {
                PocketListItem pocketListItem;
                foreach (Category category in displayedCategories)
                {
                    pocketListItem = new PocketListItem(category.Description);
                    pocketListItem.ShowSeparator = true;
                    pocketListItem.Tag = category;

                    pocketList1.Items.Add(pocketListItem);
                }
            }

            pocketList1.EndUpdate();
            this.UpdateView();
        }

        /// <summary>
        /// Unlike SetDisplayedCategories, this has no null check, so the foreach needs a non-null
        /// sequence. The stored selection is reset because the old combo items are discarded.
        /// </summary>
        public void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems)
        {
            selectedModuleItem = null;

            pocketComboBoxModules.BeginUpdate();
            pocketComboBoxModules.Items.Clear();
            PocketListItem pocketListItem;
            foreach (ModuleItem moduleItem in displayedModuleItems)
            {
                pocketListItem = new PocketListItem(moduleItem.Description);
                // Items without a Module get a separator and no sub text; UpdateView treats
                // selecting one as having no module chosen.
                pocketListItem.ShowSeparator = moduleItem.Module == null;
                pocketListItem.ShowSubText = moduleItem.Module != null;
                pocketListItem.SubFont = PocketIq2Style.DefaultListItemSubFont;
                pocketListItem.SubText = moduleItem.SubText;
                pocketListItem.Tag = moduleItem;
                pocketComboBoxModules.Items.Add(pocketListItem);
            }

            pocketComboBoxModules.EndUpdate();
            this.UpdateView();
        }

        /// <summary>
        /// Matches on the Module, not on the ModuleItem reference, so a new ModuleItem for the same
        /// Module selects the existing entry; the first match wins. A null Module matches the first
        /// item whose Module is null. selectedModuleItem is not changed here.
        /// </summary>
        public void SetSelectedModuleItem(ModuleItem moduleItem)
        {
            ModuleItem currModuleItem;

            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
                currModuleItem = (ModuleItem)item.Tag;
                if (currModuleItem.Module == moduleItem.Module)
                {
                    pocketComboBoxModules.SelectedItem = item;
                    break;
                }
            }

            this.UpdateView();
        }

        /// <summary>
        /// Swaps the Tag and text of the entry with the same Module in place. The sub text,
        /// selectedModuleItem and the layout are left as they were.
        /// </summary>
        public void UpdateModuleItem(ModuleItem moduleItem)
        {
            ModuleItem currModuleItem;

            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
                currModuleItem = (ModuleItem)item.Tag;
                if (currModuleItem.Module == moduleItem.Module)
                {
                    item.Tag = moduleItem;
                    item.Text = moduleItem.Description;
                    break;
                }
            }
        }


        #endregion

        protected override void OnResize(EventArgs e)
        {
            // The layout is recomputed from the new size before the base handler runs.
            UpdateView();
            base.OnResize(e);
        }

        protected virtual void OnSelectedModuleItemChanged(GenericEventArgs<ModuleItem> e)
        {
            if (this.SelectedModuleItemChanged != null)
            {
                this.SelectedModuleItemChanged(this, e);
            }
        }

        private void pocketComboBoxModules_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then no event is raised.
            if (pocketComboBoxModules.SelectedIndex != -1)
            {
                ModuleItem selectedItem = (ModuleItem)((PocketListItem)pocketComboBoxModules.SelectedItem).Tag;
                if (selectedModuleItem != selectedItem)
                {
                    selectedModuleItem = selectedItem;
                    // Handlers run before UpdateView, so a handler that refills the category list
                    // during the event is reflected in the visibility chosen afterwards.
                    this.OnSelectedModuleItemChanged(new GenericEventArgs<ModuleItem>(selectedItem));
                    this.UpdateView();
                }
            }
        }

        private void pocketList1_ItemActivate(object sender, EventArgs e)
        {
            // Reads SelectedItem directly, so activation is expected to happen with an item
            // selected.
            Category selectedCategory = (Category)((PocketListItem)pocketList1.SelectedItem).Tag;
            this.OnCategorySelected(new GenericEventArgs<Category>(selectedCategory));
        }

        /// <summary>
        /// Stacks the instructions and list below the combo box, then sets what is visible. The
        /// count-based visibility applies when no module item is selected. A selected item
        /// overrides it: an item without a Module, or a module with no categories, shows the grey
        /// message; otherwise the list is shown on white.
        /// </summary>
        private void UpdateView()
        {
            if (panel1 == null)
            {
                // we're not done initializing
                return;
            }
            //top elements shift down if Name is too long
            panel1.SuspendLayout();
            // For example, combo bottom 120 puts the instructions at 130; with a height of 30 the
            // list starts at 170, and in a 500-high panel it is 330 high.
            pocketLabelInstructions.Top = pocketComboBoxModules.Bottom + 10;
            pocketList1.Top = pocketLabelInstructions.Bottom + 10;
            pocketList1.Height = panel1.Height - pocketList1.Top;
            panel1.ResumeLayout();
            pocketLabelInstructions.Visible = this.pocketList1.Items.Count != 0;
            pocketList1.Visible = this.pocketList1.Items.Count != 0;

            ModuleItem cboSelectedModuleItem = null;
            if (pocketComboBoxModules.SelectedItem != null)
            {
                cboSelectedModuleItem = ((PocketListItem)pocketComboBoxModules.SelectedItem).Tag as ModuleItem;
            }

            if (cboSelectedModuleItem != null)
            {
                // An entry without a Module shows the prompt to select one even if categories are
                // still listed.
                if (cboSelectedModuleItem.Module == null)
                {
                    this.BackColor = Color.Gainsboro;
                    this.labelMessage.Text = Strings.SelectModule;
                    this.labelMessage.Visible = true;
                    this.pocketLabelInstructions.Visible = false;
                    this.pocketList1.Visible = false;
                }
                else
                {
                    if (this.pocketList1.Items.Count == 0)
                    {
                        this.BackColor = Color.Gainsboro;
                        this.labelMessage.Text = Strings.NoSessionsForSelectedModule;
                        this.labelMessage.Visible = true;
                        this.pocketLabelInstructions.Visible = false;
                        this.pocketList1.Visible = false;
                    }
                    else
                    {
                        this.BackColor = Color.White;
                        this.labelMessage.Text = String.Empty;
                        this.labelMessage.Visible = false;
                        this.pocketLabelInstructions.Visible = true;
                        this.pocketList1.Visible = true;
                    }
                }
            }
        }
    }
}
