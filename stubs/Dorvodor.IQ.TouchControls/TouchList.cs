// Stand-in for the maker's Dorvodor.IQ.TouchControls.TouchList: an owner-drawn, kinetically
// scrolling list with an optional column-header row, cells per column, check boxes, single or
// multiple selection, data binding and a painted scroll bar. Subclasses supply the item store
// (BaseItems/BaseColumns/BuildItemForRow) and paint rows in OnDrawItem/OnDrawSubItem/
// OnDrawColumnHeader; TouchList lays out, scrolls, hit-tests taps and raises the events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using MeasureItemEventArgs = Dorvodor.CE.Windows.Forms.MeasureItemEventArgs;

namespace Dorvodor.IQ.TouchControls
{
    public abstract class TouchList : Control
    {
        /// <summary>
        /// Kinetic-scroll state. Public because a list reads it on another list (a combo box on
        /// its pop-up list).
        /// </summary>
        public readonly TouchScrollEngine scrollEngine;

        protected TouchVScrollBar vScroll;

        /// <summary>
        /// Properties of the bound row type (set with DataSource).
        /// </summary>
        protected PropertyDescriptorCollection properties;

        private readonly List<int> rowTops = new List<int>();
        private readonly SelectedIndexCollection selectedIndices;

        private int itemHeight = 40;
        private int columnHeight = 30;
        private DrawMode drawMode = DrawMode.Normal;
        private BorderStyle borderStyle = BorderStyle.None;
        private ColumnHeaderStyle headerStyle = ColumnHeaderStyle.Clickable;
        private Font headerFont;
        private ImageList imageList;
        private object dataSource;
        private string displayMember = string.Empty;
        private bool checkBoxes;
        private bool multiSelect;
        private bool gridLines;
        private bool hideSelection = true;
        private bool verticalScrollbar = true;
        private int selectedIndex = -1;
        private int focusedIndex = -1;
        private int updateCount;
        private bool layoutDirty = true;
        private bool inLayout;
        private int layoutWidth = -1;
        private int mouseDownIndex = -1;
        private bool mouseDownInHeader;
        private bool mouseDownStoppedFling;

        protected TouchList()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.BackColor = Color.White;
            this.selectedIndices = new SelectedIndexCollection(this);
            this.vScroll = new TouchVScrollBar();
            this.vScroll.ValueChanged += this.VScroll_ValueChanged;
            this.scrollEngine = new TouchScrollEngine();
            this.scrollEngine.Scroll = this.ScrollBy;
            this.scrollEngine.ScrollStarted = delegate { this.OnVerticalScrollStarted(EventArgs.Empty); };
            this.scrollEngine.ScrollEnded = delegate { this.OnVerticalScrollEnded(EventArgs.Empty); };
        }

        public event EventHandler ItemActivate;

        public event EventHandler SelectedIndexChanged;

        public event TouchListItemCheckedEventHandler ItemChecked;

        public event TouchListSubItemClickedEventHandler SubItemClicked;

        public event TouchListItemSelectionChangedEventHandler ItemSelectionChanged;

        public event EventHandler VerticalScrollStarted;

        public event EventHandler VerticalScrollEnded;

        public abstract IList<TouchListItem> BaseItems { get; }

        public abstract IList<TouchListColumnHeader> BaseColumns { get; }

        /// <summary>
        /// Row height (Normal/OwnerDrawFixed) and the default offered to OnMeasureItem.
        /// </summary>
        public virtual int ItemHeight
        {
            get { return this.itemHeight; }
            set { this.itemHeight = Math.Max(1, value); this.ItemsChanged(); }
        }

        public virtual DrawMode DrawMode
        {
            get { return this.drawMode; }
            set { this.drawMode = value; this.ItemsChanged(); }
        }

        public virtual BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                if (this.borderStyle != value)
                {
                    this.borderStyle = value;
                    this.UpdateStyles();
                    this.ItemsChanged();
                }
            }
        }

        public Font HeaderFont
        {
            get { return this.headerFont ?? this.Font; }
            set { this.headerFont = value; this.Invalidate(); }
        }

        /// <summary>
        /// Height of the column-header row.
        /// </summary>
        public int ColumnHeight
        {
            get { return this.columnHeight; }
            set { this.columnHeight = value; this.ItemsChanged(); }
        }

        public ColumnHeaderStyle HeaderStyle
        {
            get { return this.headerStyle; }
            set { this.headerStyle = value; this.ItemsChanged(); }
        }

        public ImageList ImageList
        {
            get { return this.imageList; }
            set { this.imageList = value; this.Invalidate(); }
        }

        public bool CheckBoxes
        {
            get { return this.checkBoxes; }
            set { this.checkBoxes = value; this.ItemsChanged(); }
        }

        public bool MultiSelect
        {
            get { return this.multiSelect; }
            set { this.multiSelect = value; this.Invalidate(); }
        }

        public bool GridLines
        {
            get { return this.gridLines; }
            set { this.gridLines = value; this.Invalidate(); }
        }

        /// <summary>
        /// When true, the selection is drawn only while the list has the focus.
        /// </summary>
        public bool HideSelection
        {
            get { return this.hideSelection; }
            set { this.hideSelection = value; this.Invalidate(); }
        }

        public bool VerticalScrollbar
        {
            get { return this.verticalScrollbar; }
            set { this.verticalScrollbar = value; this.ItemsChanged(); }
        }

        /// <summary>
        /// Pixels a finger must travel before a drag scrolls (sic, the maker's name).
        /// </summary>
        public int TouchScrollVerticalTheshold
        {
            get { return this.scrollEngine.Threshold; }
            set { this.scrollEngine.Threshold = value; }
        }

        /// <summary>
        /// Milliseconds of drag that count towards a flick's speed.
        /// </summary>
        public int TouchScrollGestureTimeout
        {
            get { return this.scrollEngine.GestureTimeout; }
            set { this.scrollEngine.GestureTimeout = value; }
        }

        public string DisplayMember
        {
            get
            {
                return this.displayMember;
            }
            set
            {
                this.displayMember = value ?? string.Empty;
                if (this.dataSource != null)
                {
                    this.Rebind();
                }
            }
        }

        /// <summary>
        /// A list or array to show; the rows are rebuilt through BuildItemForRow.
        /// </summary>
        public object DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
                this.Rebind();
            }
        }

        /// <summary>
        /// Selected row (-1 = none). In MultiSelect, the row selected last.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set { this.SetSelectedIndex(value); }
        }

        public SelectedIndexCollection SelectedIndices
        {
            get { return this.selectedIndices; }
        }

        /// <summary>
        /// Row with the keyboard focus (in single selection it follows SelectedIndex).
        /// </summary>
        public int FocusedIndex
        {
            get
            {
                return this.focusedIndex;
            }
            set
            {
                this.focusedIndex = value >= -1 && value < this.ItemCount ? value : -1;
                this.Invalidate();
            }
        }

        /// <summary>
        /// First row at least partly on screen (0 when empty).
        /// </summary>
        public int TopIndex
        {
            get
            {
                this.EnsureLayout();
                int n = this.LaidOutCount;
                int top = this.vScroll.Value;
                for (int i = 0; i < n; i++)
                {
                    if (this.rowTops[i + 1] > top)
                    {
                        return i;
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Last row at least partly on screen (-1 when empty).
        /// </summary>
        public int BottomIndex
        {
            get
            {
                this.EnsureLayout();
                int bottom = this.vScroll.Value + this.ViewportHeight;
                int last = -1;
                for (int i = this.TopIndex; i < this.LaidOutCount; i++)
                {
                    if (this.rowTops[i] >= bottom)
                    {
                        break;
                    }

                    last = i;
                }

                return last;
            }
        }

        /// <summary>
        /// The subclass item store, registered by the TouchListItemCollection constructor.
        /// </summary>
        internal TouchListItemCollection ItemStore { get; set; }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (this.borderStyle == BorderStyle.FixedSingle)
                {
                    cp.Style |= 0x00800000; // WS_BORDER
                }
                else if (this.borderStyle == BorderStyle.Fixed3D)
                {
                    cp.ExStyle |= 0x00000200; // WS_EX_CLIENTEDGE
                }

                return cp;
            }
        }

        private IList<TouchListItem> Items
        {
            get { return (IList<TouchListItem>)this.ItemStore ?? this.BaseItems ?? new TouchListItem[0]; }
        }

        private IList<TouchListColumnHeader> Columns
        {
            get { return this.BaseColumns ?? new TouchListColumnHeader[0]; }
        }

        private int ItemCount
        {
            get { return this.Items.Count; }
        }

        /// <summary>
        /// Rows with a measured position (all of them, except while measuring).
        /// </summary>
        private int LaidOutCount
        {
            get { return this.rowTops.Count - 1; }
        }

        private int HeaderHeight
        {
            get { return (this.headerStyle != ColumnHeaderStyle.None && this.Columns.Count > 0) ? this.columnHeight : 0; }
        }

        private int ViewportHeight
        {
            get { return Math.Max(0, this.ClientSize.Height - this.HeaderHeight); }
        }

        public void BeginUpdate()
        {
            this.updateCount++;
        }

        public void EndUpdate()
        {
            if (this.updateCount > 0)
            {
                this.updateCount--;
            }

            if (this.updateCount == 0)
            {
                this.ItemsChanged();
            }
        }

        /// <summary>
        /// Scrolls so that the row is fully visible.
        /// </summary>
        public void EnsureVisible(int index)
        {
            this.EnsureLayout();
            if (index < 0 || index >= this.LaidOutCount)
            {
                return;
            }

            int top = this.rowTops[index];
            int bottom = this.rowTops[index + 1];
            if (top < this.vScroll.Value)
            {
                this.SetScrollValue(top);
            }
            else if (bottom > this.vScroll.Value + this.ViewportHeight)
            {
                this.SetScrollValue(bottom - this.ViewportHeight);
            }
        }

        public bool IsVisible(int index)
        {
            Rectangle r = this.GetItemRectangle(index);
            return !r.IsEmpty && r.Bottom > this.HeaderHeight && r.Top < this.ClientSize.Height;
        }

        /// <summary>
        /// Row at a point in control coordinates, -1 when none.
        /// </summary>
        public int GetItemAt(int x, int y)
        {
            this.EnsureLayout();
            if (x < 0 || x >= this.ClientSize.Width || y < this.HeaderHeight || y >= this.ClientSize.Height)
            {
                return -1;
            }

            int contentY = y - this.HeaderHeight + this.vScroll.Value;
            int n = this.LaidOutCount;
            if (n == 0 || contentY < 0 || contentY >= this.rowTops[n])
            {
                return -1;
            }

            int lo = 0;
            int hi = n - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (this.rowTops[mid] <= contentY)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid - 1;
                }
            }

            return lo;
        }

        /// <summary>
        /// Header column at a point, -1 when none (or no header row).
        /// </summary>
        public int GetColumnAt(int x, int y)
        {
            if (y < 0 || y >= this.HeaderHeight)
            {
                return -1;
            }

            return this.GetCellColumnAt(x);
        }

        /// <summary>
        /// Header cell bounds, Rectangle.Empty when none.
        /// </summary>
        public Rectangle GetColumnRectangle(int index)
        {
            Rectangle[] cells = this.GetColumnRanges();
            if (this.HeaderHeight == 0 || index < 0 || index >= cells.Length)
            {
                return Rectangle.Empty;
            }

            return new Rectangle(cells[index].X, 0, cells[index].Width, this.HeaderHeight);
        }

        /// <summary>
        /// Row bounds in control coordinates (full width), Rectangle.Empty when none.
        /// </summary>
        public Rectangle GetItemRectangle(int index)
        {
            this.EnsureLayout();
            if (index < 0 || index >= this.LaidOutCount)
            {
                return Rectangle.Empty;
            }

            int y = this.HeaderHeight + this.rowTops[index] - this.vScroll.Value;
            return new Rectangle(0, y, this.ClientSize.Width, this.rowTops[index + 1] - this.rowTops[index]);
        }

        public int GetTotalItemHeight()
        {
            this.EnsureLayout();
            return this.rowTops[this.LaidOutCount];
        }

        /// <summary>
        /// Measures one row again (after it changed height) and repaints.
        /// </summary>
        public void UpdateItemSize(int index)
        {
            this.ItemsChanged();
        }

        internal int IndexOfItem(TouchListItem item)
        {
            return this.Items.IndexOf(item);
        }

        internal void ItemUpdated(TouchListItem item)
        {
            if (this.drawMode == DrawMode.OwnerDrawVariable)
            {
                this.ItemsChanged();
            }
            else if (this.updateCount == 0)
            {
                this.Invalidate();
            }
        }

        internal void ItemsChanged()
        {
            this.layoutDirty = true;
            if (this.updateCount == 0)
            {
                this.Invalidate();
            }
        }

        internal void ItemInserted(int index)
        {
            if (this.selectedIndex >= index)
            {
                this.selectedIndex++;
            }

            if (this.focusedIndex >= index)
            {
                this.focusedIndex++;
            }

            this.ItemsChanged();
        }

        internal void ItemRemoved(int index, TouchListItem item)
        {
            bool wasSelected = this.selectedIndex == index;
            if (this.selectedIndex > index)
            {
                this.selectedIndex--;
            }

            if (this.focusedIndex > index)
            {
                this.focusedIndex--;
            }
            else if (this.focusedIndex == index)
            {
                this.focusedIndex = Math.Min(index, this.ItemCount - 1);
            }

            item.IsSelectedFlag = false;
            this.ItemsChanged();
            this.OnItemRemoved(index);
            if (wasSelected)
            {
                this.selectedIndex = this.FirstSelected();
                this.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        /// <summary>Every removed item is reported through OnItemRemoved, last first.</summary>
        internal void ItemsCleared(int count)
        {
            bool hadSelection = this.selectedIndex != -1;
            this.selectedIndex = -1;
            this.focusedIndex = -1;
            this.vScroll.Value = 0;
            this.ItemsChanged();
            for (int index = count - 1; index >= 0; index--)
            {
                this.OnItemRemoved(index);
            }

            if (hadSelection)
            {
                this.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        internal void ItemCheckedChanged(TouchListItem item)
        {
            this.Invalidate();
            this.OnItemChecked(new TouchListItemCheckedEventArgs(item, this.IndexOfItem(item)));
        }

        internal void SetItemSelected(TouchListItem item, bool value)
        {
            int index = this.IndexOfItem(item);
            if (index < 0)
            {
                item.IsSelectedFlag = value;
                return;
            }

            if (!this.multiSelect)
            {
                if (value)
                {
                    this.SetSelectedIndex(index);
                }
                else if (this.selectedIndex == index)
                {
                    this.SetSelectedIndex(-1);
                }

                return;
            }

            if (item.IsSelectedFlag == value)
            {
                return;
            }

            item.IsSelectedFlag = value;
            this.Invalidate();
            this.OnItemSelectionChanged(new TouchListItemSelectionChangedEventArgs(item, index, value));
            int newIndex = item.IsSelectedFlag ? index : (this.selectedIndex == index ? this.FirstSelected() : this.selectedIndex);
            if (newIndex != this.selectedIndex)
            {
                this.selectedIndex = newIndex;
                this.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected abstract TouchListItem BuildItemForRow(object row);

        protected virtual bool CheckBoxHeaderHitTest(int x, int y)
        {
            return false;
        }

        protected virtual bool CheckBoxItemHitTest(int x, int y)
        {
            return false;
        }

        /// <summary>
        /// Paints one row (with columns: the cell of column 0). The base paints nothing.
        /// </summary>
        protected virtual void OnDrawItem(DrawItemEventArgs e)
        {
        }

        /// <summary>
        /// Paints the cell of column SubItemIndex (1 and up). The base paints nothing.
        /// </summary>
        protected virtual void OnDrawSubItem(DrawTouchListSubItemEventArgs e)
        {
        }

        /// <summary>
        /// Paints one header cell. The base paints nothing.
        /// </summary>
        protected virtual void OnDrawColumnHeader(DrawTouchListColumnHeaderEventArgs e)
        {
        }

        /// <summary>
        /// OwnerDrawVariable: sets e.ItemHeight for row e.Index. The base keeps the offered height.
        /// </summary>
        protected virtual void OnMeasureItem(MeasureItemEventArgs e)
        {
        }

        protected virtual void OnItemRemoved(int index)
        {
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.SelectedIndexChanged != null)
            {
                this.SelectedIndexChanged(this, e);
            }
        }

        protected virtual void OnItemActivate(EventArgs e)
        {
            if (this.ItemActivate != null)
            {
                this.ItemActivate(this, e);
            }
        }

        protected virtual void OnItemChecked(TouchListItemCheckedEventArgs e)
        {
            if (this.ItemChecked != null)
            {
                this.ItemChecked(this, e);
            }
        }

        protected virtual void OnSubItemClicked(TouchListSubItemClickedEventArgs e)
        {
            if (this.SubItemClicked != null)
            {
                this.SubItemClicked(this, e);
            }
        }

        protected virtual void OnItemSelectionChanged(TouchListItemSelectionChangedEventArgs e)
        {
            if (this.ItemSelectionChanged != null)
            {
                this.ItemSelectionChanged(this, e);
            }
        }

        protected virtual void OnVerticalScrollStarted(EventArgs e)
        {
            if (this.VerticalScrollStarted != null)
            {
                this.VerticalScrollStarted(this, e);
            }
        }

        protected virtual void OnVerticalScrollEnded(EventArgs e)
        {
            if (this.VerticalScrollEnded != null)
            {
                this.VerticalScrollEnded(this, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.EnsureLayout();
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            if (this.BackgroundImage != null)
            {
                g.DrawImage(this.BackgroundImage, 0, 0);
            }

            if (this.updateCount == 0)
            {
                this.PaintRows(g);
                this.PaintHeader(g);
                this.vScroll.Draw(g);
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // OnPaint clears the whole area itself.
        }

        protected override void OnResize(EventArgs e)
        {
            this.layoutDirty = true;
            base.OnResize(e);
            this.Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            this.layoutDirty = true;
            base.OnFontChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDownStoppedFling = this.scrollEngine.Scrolling;
                this.scrollEngine.MouseDown(e.Y);
                this.mouseDownInHeader = e.Y < this.HeaderHeight;
                this.mouseDownIndex = this.mouseDownInHeader ? -1 : this.GetItemAt(e.X, e.Y);
                // A list on a window that must not take the focus (a drop-down's pop-up) cannot be selected.
                if (this.CanSelect)
                {
                    this.Focus();
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.scrollEngine.MouseMove(e.Y);
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.scrollEngine.MouseUp(e.Y);
            }

            // MouseUp handlers see the selection as it was before the tap: a drop-down's pop-up compares
            // the tapped row with it.
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                if (!this.scrollEngine.MouseMoved && !this.mouseDownStoppedFling && this.Enabled)
                {
                    this.HandleTap(e.X, e.Y);
                }

                this.mouseDownIndex = -1;
                this.mouseDownInHeader = false;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.ScrollBy(-e.Delta * this.itemHeight / 120);
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Up || keyData == Keys.Down)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int current = this.multiSelect ? this.focusedIndex : this.selectedIndex;
            switch (e.KeyCode)
            {
                case Keys.Down:
                case Keys.Up:
                    int next = this.NextSelectable(current, e.KeyCode == Keys.Down ? 1 : -1);
                    if (next != -1)
                    {
                        if (this.multiSelect)
                        {
                            this.FocusedIndex = next;
                        }
                        else
                        {
                            this.SetSelectedIndex(next);
                        }

                        this.EnsureVisible(next);
                        e.Handled = true;
                    }

                    break;
                case Keys.Return:
                    if (current != -1)
                    {
                        if (this.multiSelect)
                        {
                            TouchListItem item = this.Items[current];
                            this.SetItemSelected(item, !item.IsSelectedFlag);
                        }
                        else
                        {
                            this.OnItemActivate(EventArgs.Empty);
                        }

                        e.Handled = true;
                    }

                    break;
                case Keys.Space:
                    if (this.checkBoxes && current != -1 && this.Items[current].Enabled)
                    {
                        this.Items[current].Checked = !this.Items[current].Checked;
                        e.Handled = true;
                    }

                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.scrollEngine.Dispose();
            }

            base.Dispose(disposing);
        }

        private void HandleTap(int x, int y)
        {
            if (this.mouseDownInHeader)
            {
                if (y < this.HeaderHeight && this.checkBoxes && this.CheckBoxHeaderHitTest(x, y))
                {
                    // The header box checks or clears every enabled row.
                    TouchListColumnHeader column = this.Columns[0];
                    column.Checked = !column.Checked;
                    foreach (TouchListItem item in new List<TouchListItem>(this.Items))
                    {
                        if (item.Enabled)
                        {
                            item.Checked = column.Checked;
                        }
                    }
                }

                return;
            }

            int index = this.GetItemAt(x, y);
            if (index == -1 || index != this.mouseDownIndex)
            {
                return;
            }

            TouchListItem tapped = this.Items[index];
            if (this.checkBoxes && this.CheckBoxItemHitTest(x, y))
            {
                if (tapped.Enabled)
                {
                    tapped.Checked = !tapped.Checked;
                }

                return;
            }

            if (!tapped.Enabled || !tapped.Selectable)
            {
                return;
            }

            if (this.multiSelect)
            {
                this.focusedIndex = index;
                this.SetItemSelected(tapped, !tapped.IsSelectedFlag);
            }
            else
            {
                this.SetSelectedIndex(index);
            }

            if (this.Columns.Count > 0)
            {
                int column = this.GetCellColumnAt(x);
                if (column != -1)
                {
                    this.OnSubItemClicked(new TouchListSubItemClickedEventArgs(index, column));
                }
            }

            if (!this.multiSelect)
            {
                this.OnItemActivate(EventArgs.Empty);
            }
        }

        private void SetSelectedIndex(int value)
        {
            IList<TouchListItem> items = this.Items;
            if (value < -1 || value >= items.Count)
            {
                value = -1;
            }

            int old = this.selectedIndex;
            List<TouchListSelectionChange> changes = new List<TouchListSelectionChange>();
            for (int i = 0; i < items.Count; i++)
            {
                bool selected = i == value;
                if (items[i].IsSelectedFlag != selected)
                {
                    items[i].IsSelectedFlag = selected;
                    changes.Add(new TouchListSelectionChange(items[i], i, selected));
                }
            }

            this.selectedIndex = value;
            if (value != -1)
            {
                this.focusedIndex = value;
            }

            this.Invalidate();
            foreach (TouchListSelectionChange change in changes)
            {
                this.OnItemSelectionChanged(new TouchListItemSelectionChangedEventArgs(change.Item, change.Index, change.Selected));
            }

            if (old != value)
            {
                this.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        private int FirstSelected()
        {
            IList<TouchListItem> items = this.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].IsSelectedFlag)
                {
                    return i;
                }
            }

            return -1;
        }

        private int NextSelectable(int from, int step)
        {
            IList<TouchListItem> items = this.Items;
            for (int i = from + step; i >= 0 && i < items.Count; i += step)
            {
                if (items[i].Enabled && items[i].Selectable)
                {
                    return i;
                }
            }

            return -1;
        }

        private void Rebind()
        {
            this.BeginUpdate();
            try
            {
                if (this.ItemStore != null)
                {
                    this.ItemStore.Clear();
                }

                this.properties = null;
                if (this.dataSource != null)
                {
                    this.properties = ListBindingHelper.GetListItemProperties(this.dataSource);
                    IEnumerable rows = ListBindingHelper.GetList(this.dataSource) as IEnumerable;
                    if (rows != null)
                    {
                        foreach (object row in rows)
                        {
                            TouchListItem item = this.BuildItemForRow(row);
                            if (item != null && this.ItemStore != null && !this.ItemStore.Contains(item))
                            {
                                this.ItemStore.Add(item);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private bool ScrollBy(int delta)
        {
            int old = this.vScroll.Value;
            this.SetScrollValue(old + delta);
            return this.vScroll.Value != old;
        }

        private void SetScrollValue(int value)
        {
            this.EnsureLayout();
            int max = Math.Max(0, this.rowTops[this.LaidOutCount] - this.ViewportHeight);
            this.vScroll.Value = Math.Max(0, Math.Min(max, value));
        }

        private void VScroll_ValueChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void EnsureLayout()
        {
            int width = this.ClientSize.Width;
            if (this.inLayout || (!this.layoutDirty && this.layoutWidth == width && this.rowTops.Count == this.ItemCount + 1))
            {
                return;
            }

            // A subclass may ask for geometry while it measures; it then sees the rows measured so far.
            this.inLayout = true;
            try
            {
                this.MeasureRows(width);
            }
            finally
            {
                this.inLayout = false;
            }
        }

        private void MeasureRows(int width)
        {

            IList<TouchListItem> items = this.Items;
            this.rowTops.Clear();
            this.rowTops.Add(0);
            if (this.drawMode == DrawMode.OwnerDrawVariable && items.Count > 0)
            {
                using (Bitmap bitmap = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        int offered = items[i].ItemHeight > 0 ? items[i].ItemHeight : this.ItemHeight;
                        MeasureItemEventArgs e = new MeasureItemEventArgs(g, i, offered, width);
                        this.OnMeasureItem(e);
                        this.rowTops.Add(this.rowTops[i] + Math.Max(1, e.ItemHeight));
                    }
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    this.rowTops.Add(this.rowTops[i] + this.ItemHeight);
                }
            }

            this.layoutDirty = false;
            this.layoutWidth = width;

            int total = this.rowTops[items.Count];
            int viewport = this.ViewportHeight;
            this.vScroll.Minimum = 0;
            this.vScroll.Maximum = total;
            this.vScroll.LargeChange = viewport;
            this.vScroll.SmallChange = this.ItemHeight;
            this.vScroll.Visible = this.verticalScrollbar && total > viewport;
            this.vScroll.Bounds = new Rectangle(width - this.vScroll.Width, this.HeaderHeight, this.vScroll.Width, viewport);
            int max = Math.Max(0, total - viewport);
            if (this.vScroll.Value > max)
            {
                this.vScroll.Value = max;
            }
        }

        /// <summary>
        /// X ranges of the columns: fixed widths first, Spring columns share what is left of the
        /// width beside the scroll bar.
        /// </summary>
        private Rectangle[] GetColumnRanges()
        {
            IList<TouchListColumnHeader> columns = this.Columns;
            Rectangle[] result = new Rectangle[columns.Count];
            int available = this.ClientSize.Width - (this.vScroll.Visible ? this.vScroll.Width : 0);
            int fixedWidth = 0;
            int springs = 0;
            foreach (TouchListColumnHeader column in columns)
            {
                if (column.Spring)
                {
                    springs++;
                }
                else
                {
                    fixedWidth += column.Width;
                }
            }

            int springWidth = springs > 0 ? Math.Max(0, available - fixedWidth) / springs : 0;
            int x = 0;
            for (int i = 0; i < columns.Count; i++)
            {
                int w = columns[i].Spring ? springWidth : columns[i].Width;
                result[i] = new Rectangle(x, 0, w, 0);
                x += w;
            }

            return result;
        }

        private int GetCellColumnAt(int x)
        {
            Rectangle[] cells = this.GetColumnRanges();
            for (int i = 0; i < cells.Length; i++)
            {
                if (x >= cells[i].Left && x < cells[i].Right)
                {
                    return i;
                }
            }

            return -1;
        }

        private DrawItemState GetState(int index, TouchListItem item)
        {
            DrawItemState state = DrawItemState.None;
            bool focused = this.Focused;
            if (!this.Enabled || !item.Enabled)
            {
                state |= DrawItemState.Disabled;
            }

            if (item.IsSelectedFlag && (focused || !this.hideSelection))
            {
                state |= DrawItemState.Selected;
            }

            if (index == this.focusedIndex && (focused || !this.hideSelection))
            {
                state |= DrawItemState.Focus;
            }

            if (item.Checked)
            {
                state |= DrawItemState.Checked;
            }

            return state;
        }

        private void PaintRows(Graphics g)
        {
            IList<TouchListItem> items = this.Items;
            if (items.Count == 0)
            {
                return;
            }

            Rectangle viewport = new Rectangle(0, this.HeaderHeight, this.ClientSize.Width, this.ViewportHeight);
            Rectangle[] cells = this.Columns.Count > 0 ? this.GetColumnRanges() : null;
            for (int i = this.TopIndex; i < items.Count && i < this.LaidOutCount; i++)
            {
                Rectangle row = this.GetItemRectangle(i);
                if (row.Top >= viewport.Bottom)
                {
                    break;
                }

                TouchListItem item = items[i];
                DrawItemState state = this.GetState(i, item);
                g.SetClip(Rectangle.Intersect(row, viewport));
                if (cells == null)
                {
                    this.OnDrawItem(new DrawItemEventArgs(g, item.Font, row, i, state, item.ForeColor, item.BackColor));
                }
                else
                {
                    Rectangle first = new Rectangle(cells[0].X, row.Y, cells[0].Width, row.Height);
                    g.SetClip(Rectangle.Intersect(first, viewport));
                    this.OnDrawItem(new DrawItemEventArgs(g, item.Font, first, i, state, item.ForeColor, item.BackColor));
                    IList<ITouchListSubItem> subItems = item.BaseSubItems;
                    int count = subItems != null ? subItems.Count : 0;
                    for (int c = 1; c < cells.Length && c < count; c++)
                    {
                        Rectangle cell = new Rectangle(cells[c].X, row.Y, cells[c].Width, row.Height);
                        g.SetClip(Rectangle.Intersect(cell, viewport));
                        this.OnDrawSubItem(new DrawTouchListSubItemEventArgs(g, cell, i, c, state));
                    }
                }

                g.ResetClip();
                if (this.gridLines)
                {
                    g.SetClip(viewport);
                    g.DrawLine(SystemPens.ControlDark, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
                    if (cells != null)
                    {
                        for (int c = 1; c < cells.Length; c++)
                        {
                            g.DrawLine(SystemPens.ControlDark, cells[c].X, row.Top, cells[c].X, row.Bottom);
                        }
                    }

                    g.ResetClip();
                }
            }
        }

        private void PaintHeader(Graphics g)
        {
            int height = this.HeaderHeight;
            if (height == 0)
            {
                return;
            }

            IList<TouchListColumnHeader> columns = this.Columns;
            Rectangle[] cells = this.GetColumnRanges();
            for (int c = 0; c < cells.Length; c++)
            {
                Rectangle cell = new Rectangle(cells[c].X, 0, cells[c].Width, height);
                g.SetClip(cell);
                DrawTouchListColumnHeaderEventArgs e = new DrawTouchListColumnHeaderEventArgs(g, cell, c, SystemColors.Control);
                this.OnDrawColumnHeader(e);
                g.ResetClip();
            }

            g.DrawLine(SystemPens.ControlDark, 0, height - 1, this.ClientSize.Width, height - 1);
        }

        /// <summary>
        /// Indices of the selected rows; Clear() deselects them all.
        /// </summary>
        public class SelectedIndexCollection : IEnumerable<int>
        {
            private readonly TouchList owner;

            internal SelectedIndexCollection(TouchList owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return this.ToList().Count; }
            }

            public int this[int index]
            {
                get { return this.ToList()[index]; }
            }

            public bool Contains(int index)
            {
                return this.ToList().Contains(index);
            }

            public void Clear()
            {
                foreach (int index in this.ToList())
                {
                    this.owner.SetItemSelected(this.owner.Items[index], false);
                }
            }

            public IEnumerator<int> GetEnumerator()
            {
                return this.ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            private List<int> ToList()
            {
                List<int> result = new List<int>();
                IList<TouchListItem> items = this.owner.Items;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsSelectedFlag)
                    {
                        result.Add(i);
                    }
                }

                return result;
            }
        }

        private struct TouchListSelectionChange
        {
            public readonly TouchListItem Item;
            public readonly int Index;
            public readonly bool Selected;

            public TouchListSelectionChange(TouchListItem item, int index, bool selected)
            {
                this.Item = item;
                this.Index = index;
                this.Selected = selected;
            }
        }
    }
}
