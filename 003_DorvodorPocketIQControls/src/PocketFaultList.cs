using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using MeasureItemEventArgs = Dorvodor.CE.Windows.Forms.MeasureItemEventArgs;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Owner-drawn fault list. Each row has a title, an optional action button on the right and,
    /// when expanded, description, failure mode and a "More..." link. The button and the link raise
    /// ButtonClicked and MoreInfoClicked.
    /// </summary>
    public class PocketFaultList : TouchList
    {
        private const int ButtonHeight = 70;
        private const int ButtonWidth = 140;
        private const int Indent = 10;
        private const int Padding = 4;

        /// <summary>
        /// Holds the row whose button or link received the press, so the release can be checked
        /// against the same row. -1 means no press is in progress.
        /// </summary>
        private int buttonPressedItemIndex;
        private TouchListColumnHeaderCollection columns;
        private int moreInfoPressedItemIndex;

        private PocketFaultListItemCollection items;

        /// <summary>
        /// Initializes a new instance of the <see cref="PocketFaultList"/> class.
        /// </summary>
        public PocketFaultList()
        {
            buttonPressedItemIndex = -1;
            moreInfoPressedItemIndex = -1;

            columns = new TouchListColumnHeaderCollection(this);
            items = new PocketFaultListItemCollection(this);

            // A variable owner-draw mode lets OnMeasureItem give expanded rows a taller height
            // than collapsed ones.
            DrawMode = DrawMode.OwnerDrawVariable;
            Font = PocketIq2Style.DefaultListItemFont;
            HeaderFont = PocketIq2Style.DefaultListHeaderFont;
            ItemHeight = 80;
            ColumnHeight = ButtonHeight;
            TouchScrollVerticalTheshold = Indent;
        }

        #region Event Definitions
        /// <summary>
        /// Defines the backing store for the ButtonClicked event handler.
        /// </summary>
        private PocketListItemEventHandler ButtonClickedHandler;

        /// <summary>
        /// Defines the backing store for the MoreInfoClicked event handler.
        /// </summary>
        private PocketListItemEventHandler MoreInfoClickedHandler;

        /// <summary>
        /// Occurs when the button is clicked.
        /// </summary>
        public event PocketListItemEventHandler ButtonClicked
        {
            add { ButtonClickedHandler += value; }
            remove { ButtonClickedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the more info is clicked.
        /// </summary>
        public event PocketListItemEventHandler MoreInfoClicked
        {
            add { MoreInfoClickedHandler += value; }
            remove { MoreInfoClickedHandler -= value; }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the columns.
        /// </summary>
        public override IList<TouchListColumnHeader> BaseColumns
        {
            get { return columns; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public override IList<TouchListItem> BaseItems
        {
            get { return items; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public PocketFaultListItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public PocketFaultListItem SelectedItem
        {
            get
            {
                // An out-of-range SelectedIndex, including -1, gives null rather than throwing.
                if(SelectedIndex >=0 && SelectedIndex < items.Count)
                {
                    return items[SelectedIndex];
                }

                return null;
            }
            set
            {
                // Matches by reference. A null value, or an item not in this list, leaves
                // SelectedIndex unchanged.
                foreach(PocketFaultListItem item in items)
                {
                    if(item == value)
                    {
                        SelectedIndex = items.IndexOf(item);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Builds the item for row.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        protected override TouchListItem BuildItemForRow(object row)
        {
            string text = string.Empty;
            // When DisplayMember names a property, the title is read from that property of the
            // row. Otherwise the row's own ToString is used.
            if(DisplayMember != null && DisplayMember != string.Empty)
            {
                object value = properties[DisplayMember].GetValue(row);
                text = value != null ? value.ToString() : string.Empty;
            }
            else
            {
                text = row.ToString();
            }

            return items.Add(text);
        }

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        /// <param name="e">The <see cref="PocketListItemEventArgs"/> instance containing the event data.</param>
        protected virtual void OnButtonClicked(PocketListItemEventArgs e)
        {
            if(ButtonClickedHandler != null)
            {
                ButtonClickedHandler(this, e);
            }
        }

        /// <summary>
        /// Draws one row in this order: background, button, title, then the expanded lines. The
        /// title is drawn after the button because its width is cut at the button's left edge.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //  Get the item to draw.
            PocketFaultListItem item = items[e.Index];

            //  Get item bounds padded.
            Rectangle bounds = GetItemBounds(item);
            bounds.X += Padding;
            bounds.Width -= Padding;

            //  See if we are disabled.
            bool disabled = (e.State & DrawItemState.Disabled) == DrawItemState.Disabled;
            bool focused = (e.State & DrawItemState.Focus) == DrawItemState.Focus;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            //  Draw the background.
            if(selected && focused)
            {
                //  Fill selected item.
                e.DrawBackground(PocketIq2Style.Highlight);
            }
            else if(e.BackColor != BackColor)
            {
                //  Fill custom background color.
                e.DrawBackground(e.BackColor);
            }
            else if(e.Index % 2 == 0)
            {
                e.DrawBackground(e.BackColor);
            }
            else
            {
                e.DrawBackground(Color.Gainsboro);
            }

            //  Do we need to draw the button?
            if(item.ShowButton)
            {
                //  Get button bounds.
                Rectangle buttonBounds = GetButtonBounds(item);

                //  Determine button state.
                ButtonState buttonState = (buttonPressedItemIndex != -1) ? ButtonState.Pushed : ButtonState.Normal;

                //  Draw the button.
                PocketButtonRenderer.DrawButton(e.Graphics, buttonBounds, item.ButtonText, item.Font, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter, false, buttonState, PocketIq2Style.Highlight, Color.White);

                //  No longer need button bounds.
                bounds.Width = buttonBounds.Left - Padding;
            }

            //  Determine text color.
            Color foreColor = SystemColors.ControlText;

            //  If we are disabled, gray text.
            if(disabled)
            {
                foreColor = SystemColors.GrayText;
            }
            else if(focused || selected)
            {
                foreColor = PocketIq2Style.HighlightText;
            }

            //  Flags to draw the text aligned left on a single line.
            TextFormatFlags verticalCenterLeftFlags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

            //  Measure the text both in X and Y.
            Size textSize = TextRenderer.MeasureText(e.Graphics, item.Text, item.Font);

            //  Find the middle of the bounds (taking padding into account).
            int totalHeight = MeasureItemHeight(e.Graphics, item, false);

            //  Set the bounds.
            Rectangle textBounds = new Rectangle(bounds.X, bounds.Y + (totalHeight - textSize.Height) / 2, bounds.Width, textSize.Height);

            //  Draw the text.
            TextRenderer.DrawText(e.Graphics, item.Text, item.Font, textBounds, foreColor, verticalCenterLeftFlags);

            //  Bump bounds down by height of 2 lines and indent.
            bounds.X += Indent;
            // The title band is two text heights tall. The expanded lines start below it,
            // indented, one text height apart.
            bounds.Y += (textSize.Height * 2);
            bounds.Width -= Indent;
            bounds.Height -= (textSize.Height) * 2;

            //  Is the item expanded?
            if(item.Expanded)
            {
                //  Draw description.
                TextRenderer.DrawText(e.Graphics, item.Description, item.Font, bounds, foreColor, verticalCenterLeftFlags);

                //  Move down a line.
                bounds.Y += textSize.Height;
                bounds.Height -= textSize.Height;

                //  Draw fmi.
                TextRenderer.DrawText(e.Graphics, item.Fmi, item.Font, bounds, foreColor, verticalCenterLeftFlags);
                bounds.Y += textSize.Height;
                bounds.Height -= textSize.Height;

                //  Draw more info link.
                using(Font linkFont = GetLinkFont(item))
                {
                    TextRenderer.DrawText(e.Graphics, "More...", linkFont, bounds, Color.Blue, verticalCenterLeftFlags);
                }
            }
        }

        /// <summary>
        /// Called when a item is being measured.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            PocketFaultListItem item = Items[e.Index];
            e.ItemHeight = MeasureItemHeight(e.Graphics, item, item.Expanded);
        }

        /// <summary>
        /// Called when the more info is clicked.
        /// </summary>
        /// <param name="e">The <see cref="PocketListItemEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMoreInfoClicked(PocketListItemEventArgs e)
        {
            if(MoreInfoClickedHandler != null)
            {
                MoreInfoClickedHandler(this, e);
            }
        }

        /// <summary>
        /// Raises the MouseDown event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //  See if we are over an item.
            int itemIndex = GetItemAt(e.X, e.Y);
            if(itemIndex != -1)
            {
                //  Get the item.
                PocketFaultListItem item = Items[itemIndex];

                //  See if we are over the button.
                Rectangle buttonBounds = GetButtonBounds(item);
                // GetButtonBounds is Rectangle.Empty when the item has no button, so this test
                // then fails and the more-info test runs next.
                if(buttonBounds.Contains(e.X, e.Y))
                {
                    //  Set the button pressed item index.
                    buttonPressedItemIndex = itemIndex;

                    //  Invalidate the bounds around the button so the button paints itself.
                    Invalidate(buttonBounds);

                    return;
                }
                else if(GetMoreInfoBounds(item).Contains(e.X, e.Y))
                {
                    moreInfoPressedItemIndex = itemIndex;

                    return;
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if(buttonPressedItemIndex != -1)
            {
                //  Get item.
                PocketFaultListItem item = Items[buttonPressedItemIndex];

                //  See if our mouse up was in the button.
                Rectangle buttonBounds = GetButtonBounds(item);
                if(buttonBounds.Contains(e.X, e.Y))
                {
                    //  Raise the button click event.
                    OnButtonClicked(new PocketListItemEventArgs(buttonPressedItemIndex));
                }

                //  Null out the button pressed index.
                buttonPressedItemIndex = -1;

                //  Invalidate the bounds around the button so the button paints itself.
                Invalidate(buttonBounds);

                return;
            }
            else if(moreInfoPressedItemIndex != -1)
            {
                //  Get item.
                PocketFaultListItem item = Items[moreInfoPressedItemIndex];

                //  See if our mouse up was in the more info link.
                Rectangle moreInfoBounds = GetMoreInfoBounds(item);
                if(moreInfoBounds.Contains(e.X, e.Y))
                {
                    //  Raise the more info click event.
                    OnMoreInfoClicked(new PocketListItemEventArgs(moreInfoPressedItemIndex));
                }

                //  Null out the more info pressed index.
                moreInfoPressedItemIndex = -1;

                return;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Called when the selected index changed.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            //  Invalidate the whole control so the button state and text goes back to a selected state.
            Refresh();
            base.OnSelectedIndexChanged(e);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Gets the button bounds for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Rectangle GetButtonBounds(PocketFaultListItem item)
        {
            //  See if we need to draw a button.
            if(item.ShowButton)
            {
                //  Get the items bounds.
                Rectangle bounds = GetItemBounds(item);

                //  If we have padding, we need to take padding into account.
                bounds.Width -= Padding;

                //  Determine button y.
                int itemHeight = 0;

                //  Get item height so we can center.
                using(Graphics graphics = CreateGraphics())
                {
                    itemHeight = MeasureItemHeight(graphics, item, false);
                }

                //  Return button bounds.
                return new Rectangle(bounds.Right - ButtonWidth, bounds.Y + (itemHeight - ButtonHeight) / 2, ButtonWidth, ButtonHeight);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Gets the item bounds.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Rectangle GetItemBounds(PocketFaultListItem item)
        {
            Rectangle bounds = item.Bounds;

            //  See if we are showing the v scroll.
            if(vScroll.Visible)
            {
                bounds.Width -= vScroll.Width;
            }

            return bounds;
        }

        /// <summary>
        /// Gets the item padded bounds.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Rectangle GetItemPaddedBounds(PocketFaultListItem item)
        {
            Rectangle bounds = item.Bounds;
            // Shrinks the bounds by Padding on every side before the scroll bar is taken off the
            // width.
            bounds.Inflate(-Padding, -Padding);

            //  See if we are showing the v scroll.
            if(vScroll.Visible)
            {
                bounds.Width -= vScroll.Width;
            }

            return bounds;
        }

        /// <summary>
        /// Gets the link font for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Font GetLinkFont(PocketFaultListItem item)
        {
            return new Font(item.Font.Name, item.Font.Size, FontStyle.Underline);
        }

        /// <summary>
        /// Gets the more info bounds for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Rectangle GetMoreInfoBounds(PocketFaultListItem item)
        {
            //  See if we need to draw more info.
            if(item.Expanded)
            {
                //  Get the items bounds.
                Rectangle bounds = GetItemPaddedBounds(item);

                using(Font font = GetLinkFont(item))
                {
                    using(Graphics graphics = CreateGraphics())
                    {
                        SizeF textSize = graphics.MeasureString(item.Text, item.Font);
                        SizeF moreInfoSize = graphics.MeasureString("More...", font);

                        return new Rectangle(bounds.X + Indent, bounds.Y + (int)(textSize.Height * 1.5) + (int)textSize.Height + (int)textSize.Height, (int)moreInfoSize.Width, (int)moreInfoSize.Height);
                    }
                }
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Measures the height of the item.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="item">The item.</param>
        /// <param name="expanded">if set to <c>true</c> [expanded].</param>
        /// <returns></returns>
        private int MeasureItemHeight(Graphics graphics, PocketFaultListItem item, bool expanded)
        {
            int totalHeight = 0;

            Size textSize = TextRenderer.MeasureText(graphics, item.Text, item.Font);
            if(expanded)
            {
                // Example with a 20 px text height: expanded is 4 + 100 + 4 = 108 px, and
                // collapsed is 4 + 40 + 4 = 48 px.
                totalHeight = Padding + (textSize.Height * 5) + Padding; //text + description + fmi + moreinfo + padding
            }
            else
            {
                totalHeight = Padding + (textSize.Height * 2) + Padding; //text + padding
            }

            return totalHeight;
        }
        #endregion
    }
}
