// Stand-in for the maker's Dorvodor.IQ.TouchControls event arguments and delegates of TouchList.
using System;
using System.Drawing;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.IQ.TouchControls
{
    public delegate void TouchListItemCheckedEventHandler(object sender, TouchListItemCheckedEventArgs e);

    public delegate void TouchListSubItemClickedEventHandler(object sender, TouchListSubItemClickedEventArgs e);

    public delegate void TouchListItemSelectionChangedEventHandler(object sender, TouchListItemSelectionChangedEventArgs e);

    public class TouchListItemCheckedEventArgs : EventArgs
    {
        public TouchListItemCheckedEventArgs(TouchListItem item, int index)
        {
            this.Item = item;
            this.Index = index;
        }

        public TouchListItem Item { get; private set; }

        public int Index { get; private set; }
    }

    public class TouchListSubItemClickedEventArgs : EventArgs
    {
        public TouchListSubItemClickedEventArgs(int itemIndex, int subItemIndex)
        {
            this.ItemIndex = itemIndex;
            this.SubItemIndex = subItemIndex;
        }

        public int ItemIndex { get; private set; }

        public int SubItemIndex { get; private set; }
    }

    public class TouchListItemSelectionChangedEventArgs : EventArgs
    {
        public TouchListItemSelectionChangedEventArgs(TouchListItem item, int itemIndex, bool isSelected)
        {
            this.Item = item;
            this.ItemIndex = itemIndex;
            this.IsSelected = isSelected;
        }

        public TouchListItem Item { get; private set; }

        public int ItemIndex { get; private set; }

        public bool IsSelected { get; private set; }
    }

    public class DrawTouchListColumnHeaderEventArgs : EventArgs
    {
        private readonly Color backColor;

        public DrawTouchListColumnHeaderEventArgs(Graphics graphics, Rectangle bounds, int columnIndex, Color backColor)
        {
            this.Graphics = graphics;
            this.Bounds = bounds;
            this.ColumnIndex = columnIndex;
            this.backColor = backColor;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public int ColumnIndex { get; private set; }

        public void DrawBackground()
        {
            using (SolidBrush brush = new SolidBrush(this.backColor))
            {
                this.Graphics.FillRectangle(brush, this.Bounds);
            }
        }
    }

    public class DrawTouchListSubItemEventArgs : EventArgs
    {
        public DrawTouchListSubItemEventArgs(Graphics graphics, Rectangle bounds, int itemIndex, int subItemIndex, DrawItemState itemState)
        {
            this.Graphics = graphics;
            this.Bounds = bounds;
            this.ItemIndex = itemIndex;
            this.SubItemIndex = subItemIndex;
            this.ItemState = itemState;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public int ItemIndex { get; private set; }

        public int SubItemIndex { get; private set; }

        public DrawItemState ItemState { get; private set; }

        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                this.Graphics.FillRectangle(brush, this.Bounds);
            }
        }
    }
}
