// Stand-in for the maker's Dorvodor.IQ.TouchControls row model: TouchListItem, TouchListSubItem,
// ITouchListSubItem and TouchListColumnHeader. Changes tell the owning TouchList to re-measure or
// repaint.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.IQ.TouchControls
{
    /// <summary>
    /// Row, cell and column-header models that store only their own values and resolve unset ones
    /// when read: a null font or empty colour falls back to the owning item or list, and to
    /// Control.DefaultFont or a system colour when detached, while a cell's BackColor has no
    /// fallback. Cell setters go through their item's UpdateItem, so changes to a detached cell or
    /// item reach no list, and column headers only invalidate the list. Checked is stored locally
    /// and then reported to an attached list; Selected is handed to the list's SetItemSelected when
    /// attached and kept in IsSelectedFlag otherwise. Index and Bounds give -1 and Rectangle.Empty
    /// while detached.
    /// </summary>
    public interface ITouchListSubItem
    {
    }

    public abstract class TouchListItem
    {
        private string text;
        private bool enabled = true;
        private bool isChecked;
        private Font font;
        private int imageIndex = -1;
        private int itemHeight;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;

        protected TouchListItem()
            : this(string.Empty)
        {
        }

        protected TouchListItem(string text)
        {
            this.text = text;
            this.Selectable = true;
        }

        public TouchList TouchList { get; protected internal set; }

        public abstract IList<ITouchListSubItem> BaseSubItems { get; }

        public object Tag { get; set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; this.UpdateItem(); }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; this.UpdateItem(); }
        }

        /// <summary>
        /// The row font; without one, the list font.
        /// </summary>
        public Font Font
        {
            get
            {
                if (this.font != null)
                {
                    return this.font;
                }

                return this.TouchList != null ? this.TouchList.Font : Control.DefaultFont;
            }
            set
            {
                this.font = value;
                this.UpdateItem();
            }
        }

        public int ImageIndex
        {
            get { return this.imageIndex; }
            set { this.imageIndex = value; this.UpdateItem(); }
        }

        /// <summary>
        /// The row background; without one, the list BackColor.
        /// </summary>
        public Color BackColor
        {
            get
            {
                if (!this.backColor.IsEmpty)
                {
                    return this.backColor;
                }

                return this.TouchList != null ? this.TouchList.BackColor : Color.Transparent;
            }
            set
            {
                this.backColor = value;
                this.UpdateItem();
            }
        }

        /// <summary>
        /// The row text colour; without one, the list ForeColor.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                if (!this.foreColor.IsEmpty)
                {
                    return this.foreColor;
                }

                return this.TouchList != null ? this.TouchList.ForeColor : SystemColors.ControlText;
            }
            set
            {
                this.foreColor = value;
                this.UpdateItem();
            }
        }

        /// <summary>
        /// Row height in OwnerDrawVariable mode when the list does not measure it (0 = list ItemHeight).
        /// </summary>
        public int ItemHeight
        {
            get { return this.itemHeight; }
            set { this.itemHeight = value; this.UpdateItem(); }
        }

        /// <summary>
        /// False keeps the row from being selected (header-like rows).
        /// </summary>
        public bool Selectable { get; set; }

        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    if (this.TouchList != null)
                    {
                        this.TouchList.ItemCheckedChanged(this);
                    }
                }
            }
        }

        public bool Selected
        {
            get
            {
                return this.IsSelectedFlag;
            }
            set
            {
                if (this.TouchList != null)
                {
                    this.TouchList.SetItemSelected(this, value);
                }
                else
                {
                    this.IsSelectedFlag = value;
                }
            }
        }

        public int Index
        {
            get { return this.TouchList != null ? this.TouchList.IndexOfItem(this) : -1; }
        }

        public Rectangle Bounds
        {
            get { return this.TouchList != null ? this.TouchList.GetItemRectangle(this.Index) : Rectangle.Empty; }
        }

        internal bool IsSelectedFlag { get; set; }

        /// <summary>
        /// Tells the owning list to re-measure (OwnerDrawVariable) and repaint this row.
        /// </summary>
        public void UpdateItem()
        {
            if (this.TouchList != null)
            {
                this.TouchList.ItemUpdated(this);
            }
        }

        /// <summary>
        /// Tells the owning list that cells changed (-1 = all).
        /// </summary>
        public void UpdateSubItems(int index)
        {
            this.UpdateItem();
        }
    }

    public class TouchListSubItem : ITouchListSubItem
    {
        private string text = string.Empty;
        private int imageIndex = -1;
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Transparent;

        public TouchListSubItem()
        {
        }

        public TouchListSubItem(TouchListItem owner, string text)
        {
            this.TouchListItem = owner;
            this.text = text;
        }

        public TouchListItem TouchListItem { get; set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; this.Update(); }
        }

        public int ImageIndex
        {
            get { return this.imageIndex; }
            set { this.imageIndex = value; this.Update(); }
        }

        /// <summary>
        /// The WinForms ImageList of the owning list.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                return (this.TouchListItem != null && this.TouchListItem.TouchList != null) ? this.TouchListItem.TouchList.ImageList : null;
            }
        }

        public Font Font
        {
            get { return this.font ?? (this.TouchListItem != null ? this.TouchListItem.Font : Control.DefaultFont); }
            set { this.font = value; this.Update(); }
        }

        public Color ForeColor
        {
            get { return !this.foreColor.IsEmpty ? this.foreColor : (this.TouchListItem != null ? this.TouchListItem.ForeColor : SystemColors.ControlText); }
            set { this.foreColor = value; this.Update(); }
        }

        /// <summary>
        /// Cell background; Transparent (the default) means no fill.
        /// </summary>
        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; this.Update(); }
        }

        private void Update()
        {
            if (this.TouchListItem != null)
            {
                this.TouchListItem.UpdateItem();
            }
        }
    }

    public class TouchListColumnHeader
    {
        private string text = string.Empty;
        private int width = 60;
        private bool spring;
        private bool isChecked;
        private Font font;

        public TouchListColumnHeader()
        {
        }

        public TouchList TouchList { get; protected internal set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; this.Update(); }
        }

        /// <summary>
        /// Width in pixels (ignored when Spring is set).
        /// </summary>
        public int Width
        {
            get { return this.width; }
            set { this.width = value; this.Update(); }
        }

        /// <summary>
        /// The column takes the width the fixed columns leave (shared among Spring columns).
        /// </summary>
        public bool Spring
        {
            get { return this.spring; }
            set { this.spring = value; this.Update(); }
        }

        public HorizontalAlignment TextAlign { get; set; }

        public Font Font
        {
            get { return this.font ?? (this.TouchList != null ? this.TouchList.HeaderFont : Control.DefaultFont); }
            set { this.font = value; this.Update(); }
        }

        /// <summary>
        /// State of the header check box (column 0 with CheckBoxes).
        /// </summary>
        public bool Checked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; this.Update(); }
        }

        private void Update()
        {
            if (this.TouchList != null)
            {
                this.TouchList.Invalidate();
            }
        }
    }
}
