/*
 * Shows live datapoint values for a chosen module in a scrollable list, alongside a module combo
 * box, a session label and buttons for changing category, graphing and saving. Clicks and
 * selections on the controls become view events such as ChangeSession, ShowGraph, SaveReport,
 * SelectedModuleItemChanged and ShowDatapointDetails. The owner pushes data back in through the
 * Set... and Update... methods. DisplayedDatapointsChanging and DisplayedDatapointsChanged bracket
 * scrolling, starring and repopulation, so a listener can read DisplayedDatapoints once the
 * visible rows have settled. Starring moves a row into a block at the top of the list, and
 * unstarring returns it to its original order, using two tracking collections that
 * SetDisplayedDatapoints resets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Dorvodor.PocketIQ.Main.Model;
using Dorvodor.IQ.Xvds;
using Dorvodor.CE.Windows.Forms;
using System.Drawing;
using OpenNETCF.IoC;

namespace Dorvodor.PocketIQ.Main.Views
{
    public class LiveDataView : PocketView, ILiveDataView
    {
        private System.ComponentModel.IContainer components;
        PocketHeader pocketHeader1;
        Panel panel1;
        PocketButton pocketButtonSave;
        PocketComboBox pocketComboBoxModules;
        PocketButton pocketButtonChangeSession;
        PocketButton pocketButtonGraph;
        PocketSessionLabel pocketLabelSession;
        PocketDatapointList pocketDatapointList1;

        /// <summary>
        /// Maps each list item to its position in the sequence last passed to
        /// SetDisplayedDatapoints; unstarring uses it to put a row back in that order.
        /// </summary>
        Dictionary<PocketDatapointListItem, int> dictionaryOriginalItemIndices;
        /// <summary>
        /// Starred items in the order they were starred; the star handler keeps them as the first
        /// Count rows of the list, in this same order.
        /// </summary>
        List<PocketDatapointListItem> listStarredItems;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The save button is added straight to the view rather than to panel1, and added first so
        /// it is frontmost; its location (465, 5) puts it inside the header's 60-pixel top strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.pocketHeader1 = new Dorvodor.PocketIQ.Controls.PocketHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pocketDatapointList1 = new Dorvodor.PocketIQ.Controls.PocketDatapointList();
            this.pocketLabelSession = new Dorvodor.PocketIQ.Controls.PocketSessionLabel();
            this.pocketButtonGraph = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketButtonChangeSession = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.pocketComboBoxModules = new Dorvodor.PocketIQ.Controls.PocketComboBox();
            this.pocketButtonSave = new Dorvodor.PocketIQ.Controls.PocketButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pocketHeader1
            // 
            this.pocketHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pocketHeader1.Location = new System.Drawing.Point(0, 0);
            this.pocketHeader1.Name = "pocketHeader1";
            this.pocketHeader1.Size = new System.Drawing.Size(720, 60);
            this.pocketHeader1.Text = "Live Data";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pocketDatapointList1);
            this.panel1.Controls.Add(this.pocketLabelSession);
            this.panel1.Controls.Add(this.pocketButtonGraph);
            this.panel1.Controls.Add(this.pocketButtonChangeSession);
            this.panel1.Controls.Add(this.pocketComboBoxModules);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 1040);
            // 
            // pocketDatapointList1
            // 
            this.pocketDatapointList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pocketDatapointList1.Location = new System.Drawing.Point(0, 155);
            this.pocketDatapointList1.Name = "pocketDatapointList1";
            this.pocketDatapointList1.Size = new System.Drawing.Size(720, 885);
            this.pocketDatapointList1.TabIndex = 4;
            this.pocketDatapointList1.VerticalScrollEnded += new System.EventHandler(this.pocketDatapointList1_VerticalScrollEnded);
            this.pocketDatapointList1.ItemActivate += new System.EventHandler(this.pocketDatapointList1_ItemActivate);
            this.pocketDatapointList1.StarClicked += new Dorvodor.PocketIQ.Controls.PocketListItemEventHandler(this.pocketDatapointList1_StarClicked);
            this.pocketDatapointList1.VerticalScrollStarted += new System.EventHandler(this.pocketDatapointList1_VerticalScrollStarted);
            // 
            // pocketLabelSession
            // 
            this.pocketLabelSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketLabelSession.Location = new System.Drawing.Point(0, 114);
            this.pocketLabelSession.Name = "pocketLabelSession";
            this.pocketLabelSession.Size = new System.Drawing.Size(720, 40);
            this.pocketLabelSession.TabIndex = 3;
            // 
            // pocketButtonGraph
            // 
            this.pocketButtonGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonGraph.Location = new System.Drawing.Point(365, 61);
            this.pocketButtonGraph.Name = "pocketButtonGraph";
            this.pocketButtonGraph.Size = new System.Drawing.Size(352, 50);
            this.pocketButtonGraph.TabIndex = 2;
            this.pocketButtonGraph.Text = "Graph";
            this.pocketButtonGraph.Click += new System.EventHandler(this.pocketButtonGraph_Click);
            // 
            // pocketButtonChangeSession
            // 
            this.pocketButtonChangeSession.Location = new System.Drawing.Point(3, 61);
            this.pocketButtonChangeSession.Name = "pocketButtonChangeSession";
            this.pocketButtonChangeSession.Size = new System.Drawing.Size(352, 50);
            this.pocketButtonChangeSession.TabIndex = 1;
            this.pocketButtonChangeSession.Text = "Change Category";
            this.pocketButtonChangeSession.Click += new System.EventHandler(this.pocketButtonChangeSession_Click);
            // 
            // pocketComboBoxModules
            // 
            this.pocketComboBoxModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketComboBoxModules.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.pocketComboBoxModules.Location = new System.Drawing.Point(3, 3);
            this.pocketComboBoxModules.Name = "pocketComboBoxModules";
            this.pocketComboBoxModules.Size = new System.Drawing.Size(714, 50);
            this.pocketComboBoxModules.TabIndex = 0;
            this.pocketComboBoxModules.SelectionChangeCommitted += new System.EventHandler(this.pocketComboBoxModules_SelectionChangeCommitted);
            // 
            // pocketButtonSave
            // 
            this.pocketButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Top)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pocketButtonSave.Location = new System.Drawing.Point(465, 5);
            this.pocketButtonSave.Name = "pocketButtonSave";
            this.pocketButtonSave.Size = new System.Drawing.Size(250, 50);
            this.pocketButtonSave.TabIndex = 2;
            this.pocketButtonSave.Text = "Print / Save";
            this.pocketButtonSave.Click += new System.EventHandler(this.pocketButtonSave_Click);
            // 
            // LiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pocketButtonSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pocketHeader1);
            this.Name = "LiveDataView";
            this.Size = new System.Drawing.Size(720, 1100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public LiveDataView()
        {
            InitializeComponent();

            // Row heights and the list font are set after InitializeComponent so they override the
            // designer values; both lists get 100-pixel rows.
            pocketComboBoxModules.ItemHeight = 100;
            pocketDatapointList1.Font = PocketIq2Style.DefaultListItemFont;
            pocketDatapointList1.ItemHeight = 100;

            dictionaryOriginalItemIndices = new Dictionary<PocketDatapointListItem, int>();
            listStarredItems = new List<PocketDatapointListItem>();
        }

        private void UpdateView()
        {
            // Graph is enabled only when at least one datapoint row exists; SetDisplayedDatapoints
            // calls this last, so it follows each repopulation.
            pocketButtonGraph.Enabled =
                (pocketDatapointList1.Items.Count > 0);
        }

        #region Event Handlers - buttons and module selection

        private void pocketButtonChangeSession_Click(object sender, EventArgs e)
        {
            OnChangeSession(EventArgs.Empty);
        }

        private void pocketButtonGraph_Click(object sender, EventArgs e)
        {
            OnShowGraph(EventArgs.Empty);
        }

        private void pocketButtonSave_Click(object sender, EventArgs e)
        {
            // SaveReport has no On... helper and is raised directly here; with no subscribers the
            // click does nothing.
            if (nSaveReport != null)
            {
                nSaveReport(this, EventArgs.Empty);
            }
        }

        private void pocketComboBoxModules_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A committed selection with index -1 has no item, so no event is raised; otherwise
            // the ModuleItem stored in Tag by SetDisplayedModuleItems is passed on.
            if (pocketComboBoxModules.SelectedIndex != -1)
            {
                ModuleItem moduleItem = (ModuleItem)pocketComboBoxModules.SelectedItem.Tag;
                OnSelectedModuleItemChanged(new GenericEventArgs<ModuleItem>(moduleItem));
            }
        }

        #endregion

        #region Event Handlers - datapoint list

        private void pocketDatapointList1_ItemActivate(object sender, EventArgs e)
        {
            // Rows whose Tag is not a Datapoint raise no details event.
            Datapoint datapoint = pocketDatapointList1.SelectedItem.Tag as Datapoint;
            if (datapoint != null)
            {
                OnShowDatapointDetails(new GenericEventArgs<Datapoint>(datapoint));
            }
        }

        private void pocketDatapointList1_StarClicked(object sender, PocketListItemEventArgs e)
        {
            // Changing before and Changed after the reorder lets listeners treat a star toggle
            // like a scroll, since rows may move into or out of view.
            OnDisplayedDatapointsChanging(System.EventArgs.Empty);

            PocketDatapointListItem item = pocketDatapointList1.Items[e.Index];
            if (item.Starred)
            {
                // Check if the item is out of order relative to starred indices
                listStarredItems.Add(item);
                // Appending makes this the last starred item, so its target row is Count - 1. For
                // example, with two items already starred, a newly starred item at row 5 moves to
                // row 2, just below them; if it already sits there nothing moves.
                int starredIndex = listStarredItems.IndexOf(item);
                if (starredIndex != item.Index)
                {
                    // BeginUpdate and EndUpdate wrap the remove and insert so the list redraws
                    // once.
                    pocketDatapointList1.BeginUpdate();

                    pocketDatapointList1.Items.Remove(item);
                    pocketDatapointList1.Items.Insert(starredIndex, item);
                    pocketDatapointList1.SelectedIndex = e.Index;

                    pocketDatapointList1.EndUpdate();
                }
            }
            else
            {
                // The item is still in listStarredItems here, so Count - 1 is the last starred
                // row, where the starred block will end once the item leaves it.
                int originalIndex = dictionaryOriginalItemIndices[item];
                int starredIndex = listStarredItems.Count - 1;
                // Walks the unstarred rows after the starred block, moving one row down for each
                // whose original index is lower and stopping at the first higher one. Example:
                // with starred rows A, B and unstarred originals 0, 1, 5, unstarring A (original
                // 3) starts at 1, passes 0 and 1, breaks at 5, and reinserts A at row 3, giving B,
                // 0, 1, A, 5.
                for (int i = listStarredItems.Count; i < pocketDatapointList1.Items.Count; i++)
                {
                    PocketDatapointListItem starredItem = pocketDatapointList1.Items[i];
                    int starredItemOriginalIndex = dictionaryOriginalItemIndices[starredItem];
                    if (originalIndex < starredItemOriginalIndex)
                    {
                        break;
                    }

                    starredIndex++;
                }

                // Removed only after the loop, because the loop's start row depends on the count
                // that still includes this item.
                listStarredItems.Remove(item);

                if (starredIndex != e.Index)
                {
                    pocketDatapointList1.BeginUpdate();

                    pocketDatapointList1.Items.Remove(item);
                    pocketDatapointList1.Items.Insert(starredIndex, item);
                    pocketDatapointList1.SelectedIndex = e.Index;

                    pocketDatapointList1.EndUpdate();
                }
            }

            OnDisplayedDatapointsChanged(System.EventArgs.Empty);
        }

        private void pocketDatapointList1_VerticalScrollEnded(object sender, EventArgs e)
        {
            // Scroll end and scroll start map to Changed and Changing, so listeners learn the
            // visible set only after scrolling stops.
            OnDisplayedDatapointsChanged(System.EventArgs.Empty);
        }

        private void pocketDatapointList1_VerticalScrollStarted(object sender, EventArgs e)
        {
            OnDisplayedDatapointsChanging(System.EventArgs.Empty);
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event keeps a private delegate behind explicit add and remove accessors; the On...
        /// methods invoke it only when it has subscribers.
        /// </summary>
        private EventHandler nChangeSession;
        public event EventHandler ChangeSession
        {
            add { nChangeSession += value; }
            remove { nChangeSession -= value; }
        }
        void OnChangeSession(EventArgs e)
        {
            if (nChangeSession != null)
            {
                nChangeSession(this, e);
            }
        }

        private EventHandler nDisplayedDatapointsChanged;
        public event EventHandler DisplayedDatapointsChanged
        {
            add { nDisplayedDatapointsChanged += value; }
            remove { nDisplayedDatapointsChanged -= value; }
        }
        void OnDisplayedDatapointsChanged(EventArgs e)
        {
            if (nDisplayedDatapointsChanged != null)
            {
                nDisplayedDatapointsChanged(this, e);
            }
        }

        private EventHandler nDisplayedDatapointsChanging;
        public event EventHandler DisplayedDatapointsChanging
        {
            add { nDisplayedDatapointsChanging += value; }
            remove { nDisplayedDatapointsChanging -= value; }
        }
        void OnDisplayedDatapointsChanging(EventArgs e)
        {
            if (nDisplayedDatapointsChanging != null)
            {
                nDisplayedDatapointsChanging(this, e);
            }
        }

        private EventHandler nSaveReport;
        public event EventHandler SaveReport
        {
            add { nSaveReport += value; }
            remove { nSaveReport -= value; }
        }

        private EventHandler nShowGraph;
        public event EventHandler ShowGraph
        {
            add { nShowGraph += value; }
            remove { nShowGraph -= value; }
        }
        void OnShowGraph(EventArgs e)
        {
            if (nShowGraph != null)
            {
                nShowGraph(this, e);
            }
        }

        private EventHandler<GenericEventArgs<ModuleItem>> nSelectedModuleItemChanged;
        public event EventHandler<GenericEventArgs<ModuleItem>> SelectedModuleItemChanged
        {
            add { nSelectedModuleItemChanged += value; }
            remove { nSelectedModuleItemChanged -= value; }
        }
        void OnSelectedModuleItemChanged(GenericEventArgs<ModuleItem> e)
        {
            if (nSelectedModuleItemChanged != null)
            {
                nSelectedModuleItemChanged(this, e);
            }
        }

        private EventHandler<GenericEventArgs<Datapoint>> nShowDatapointDetails;
        public event EventHandler<GenericEventArgs<Datapoint>> ShowDatapointDetails
        {
            add { nShowDatapointDetails += value; }
            remove { nShowDatapointDetails -= value; }
        }
        void OnShowDatapointDetails(GenericEventArgs<Datapoint> e)
        {
            if (nShowDatapointDetails != null)
            {
                nShowDatapointDetails(this, e);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lazily yields the Tag datapoint of each row from TopIndex through BottomIndex, stopping
        /// early at the first row IsVisible rejects; being an iterator, rows are read when
        /// enumerated, not when the property is fetched. For example, TopIndex 4 and BottomIndex 9
        /// yield rows 4 to 9.
        /// </summary>
        public IEnumerable<Datapoint> DisplayedDatapoints
        {
            get
            {
                int topVisibleIndex = pocketDatapointList1.TopIndex;
                // Used as an exclusive end index, one past BottomIndex.
                int visibleItemCount = pocketDatapointList1.BottomIndex + 1;

                // A TopIndex of -1 yields nothing.
                if ((topVisibleIndex != -1) && (visibleItemCount > 0))
                {
                    int i = topVisibleIndex;
                    while ((i < visibleItemCount) &&
                        (pocketDatapointList1.IsVisible(i)))
                    {
                        yield return (Datapoint)pocketDatapointList1.Items[i].Tag;
                        i++;
                    }
                }
            }
        }

        public void SetDisplayedDatapoints(IEnumerable<Datapoint> displayedDatapoints)
        {
            // Clearing both tracking collections first drops all starring, so every new row starts
            // unstarred in the given order.
            dictionaryOriginalItemIndices.Clear();
            listStarredItems.Clear();

            OnDisplayedDatapointsChanging(System.EventArgs.Empty);

            pocketDatapointList1.BeginUpdate();
            pocketDatapointList1.Items.Clear();

            int i = 0;
            foreach (Datapoint datapoint in displayedDatapoints)
            {
                PocketDatapointListItem item = new PocketDatapointListItem(datapoint.LongDescription);
                item.Tag = datapoint;
                item.Value = datapoint.ValueWithUnit;
                pocketDatapointList1.Items.Add(item);

                // Positions follow enumeration order; each item is a new object, so keys never
                // collide.
                dictionaryOriginalItemIndices.Add(item, i++);
            }

            pocketDatapointList1.EndUpdate();

            OnDisplayedDatapointsChanged(System.EventArgs.Empty);

            UpdateView();
        }

        public void SetDisplayedModuleItems(IEnumerable<ModuleItem> displayedModuleItems)
        {
            pocketComboBoxModules.BeginUpdate();
            pocketComboBoxModules.Items.Clear();

            foreach (ModuleItem moduleItem in displayedModuleItems)
            {
                // Each module becomes a two-line item, Description above SubText, with the
                // ModuleItem kept in Tag for selection and later lookups.
                PocketListItem item = new PocketListItem(moduleItem.Description);
                item.ShowSubText = true;
                item.SubFont = PocketIq2Style.DefaultListItemSubFont;
                item.SubText = moduleItem.SubText;
                item.Tag = moduleItem;
                pocketComboBoxModules.Items.Add(item);
            }

            pocketComboBoxModules.EndUpdate();
        }

        public void SetDisplayedSessionName(string session)
        {
            pocketLabelSession.Text = session;
        }

        public void SetSelectedModuleItem(ModuleItem moduleItem)
        {
            // Matches on the Module property with ==, selects the first match and stops; if
            // nothing matches, the selection is left as it was.
            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
                ModuleItem itemModuleItem = (ModuleItem)item.Tag;
                if (itemModuleItem.Module == moduleItem.Module)
                {
                    pocketComboBoxModules.SelectedItem = item;
                    break;
                }
            }
        }

        public void UpdateDatapoint(Datapoint datapoint)
        {
            // Finds the first row whose Tag equals the given datapoint under ==, stores it again
            // and refreshes the shown value text; rows are not reordered.
            foreach (PocketDatapointListItem item in pocketDatapointList1.Items)
            {
                Datapoint itemDatapoint = item.Tag as Datapoint;
                if ((itemDatapoint != null) &&
                    (itemDatapoint == datapoint))
                {
                    item.Tag = datapoint;
                    item.Value = datapoint.ValueWithUnit;
                    break;
                }
            }
        }

        public void UpdateModuleItem(ModuleItem moduleItem)
        {
            // Matches by Module like SetSelectedModuleItem, but replaces only Tag and the main
            // text, so the shown SubText keeps its earlier value.
            foreach (PocketListItem item in pocketComboBoxModules.Items)
            {
                ModuleItem itemModuleItem = (ModuleItem)item.Tag;
                if (itemModuleItem.Module == moduleItem.Module)
                {
                    item.Tag = moduleItem;
                    item.Text = moduleItem.Description;
                    break;
                }
            }
        }

        #endregion

    }
}
