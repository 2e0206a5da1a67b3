/*
 * Paints a touch list whose rows can hold a check box, a filled selection box, an image, a right
 * arrow, main text and indented sub text, and also paints column headers and sub-item cells. The
 * TouchList base calls the measure and draw overrides, and each override hands off to an internal
 * routine. Each routine shrinks a working rectangle from left to right as it places each element.
 * In OwnerDrawVariable mode, OnMeasureItem stores the measured text sizes on the item and
 * DrawItemInternal reuses them, so each row must be measured before it is drawn. The check box hit
 * tests use the same bounds helpers as the painting code.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.PocketIQ.Common;
using Dorvodor.IQ.TouchControls;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketList : TouchList
	{
		/// <summary>
		/// These pixel sizes are used both for measuring and for drawing. OnMeasureItem subtracts
		/// the same widths that DrawItemInternal uses, so changing one value here changes both the
		/// row height and the row layout.
		/// </summary>
		private const int CheckBoxSize = 48;
		private const int Padding = 8;
		private const int SelectionBoxHeight = 13;
		private const int SelectionBoxWidth = 13;
		private const int SubTextIndent = 8;

		private PocketListColumnHeaderCollection columns;
		private PocketListItemCollection items;
		
		/// <summary>
		/// When this list is non-null, the row image comes from it and not from the base ImageList.
		/// </summary>
		private AlphaImageList alphaImageList = null;
		
		/// <summary>
		/// The black arrow is for normal rows and the white arrow is for selected rows.
		/// DrawItemInternal draws an arrow only when both images are loaded.
		/// </summary>
		private AlphaImage imageRightArrow;
		private AlphaImage imageRightArrowWhite;
		/// <summary>
		/// One of these three bitmaps is chosen from the CheckBoxState. Dispose releases them.
		/// </summary>
		private Image imageCheckBox;
		private Image imageCheckBoxChecked;
		private Image imageCheckBoxCheckedDisabled;

		public PocketList()
		{
			this.columns = new PocketListColumnHeaderCollection(this);
			this.items = new PocketListItemCollection(this);
			this.Font = PocketIq2Style.DefaultListItemFont;
			this.HeaderFont = PocketIq2Style.DefaultListHeaderFont;
			// ItemHeight 80 and ColumnHeight 70 are the defaults that the Reset and
			// ShouldSerialize pairs at the end compare against. OnMeasureItem also uses ItemHeight
			// as the minimum row height.
			this.ItemHeight = 80;
			this.ColumnHeight = 70;
			this.TouchScrollVerticalTheshold = 10;
			this.TouchScrollGestureTimeout = 200;

			// The arrow images are loaded on the device, not in the Windows desktop designer, where
			// both fields stay null.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				imageRightArrow = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_HD.png");
				imageRightArrowWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_White_HD.png");
			}

			imageCheckBox = Properties.Resources.CheckBox;
			imageCheckBoxChecked = Properties.Resources.CheckBoxChecked;
			imageCheckBoxCheckedDisabled = Properties.Resources.CheckBoxCheckedDisabled;
		}

		public override IList<TouchListColumnHeader> BaseColumns
		{
			get 
			{
				// If the field is null, the collection is recreated. Each get returns a new List,
				// so adding to or removing from the returned list does not change Columns.
				if (this.columns == null)
				{
					this.columns = new PocketListColumnHeaderCollection(this);
				}

				return new List<TouchListColumnHeader>(this.columns.Cast<TouchListColumnHeader>());
			}
		}

		public override IList<TouchListItem> BaseItems
		{
			get 
			{
				// OfType keeps only elements that are TouchListItem. The result is a fresh list on
				// every call.
				if (this.items == null)
				{
					this.items = new PocketListItemCollection(this);
				}

				return this.items.OfType<TouchListItem>().ToList();
			}
		}

		public PocketListItem[] CheckedItems
		{
			get
			{
				// Every call scans all items and returns a new array in list order. The array is
				// empty when no item is checked.
				List<PocketListItem> list = new List<PocketListItem>();

				foreach (PocketListItem item in this.items)
				{
					if (item.Checked)
					{
						list.Add(item);
					}
				}

				return list.ToArray();
			}
		}

		public PocketListColumnHeaderCollection Columns
		{
			get { return this.columns; }
		}

		public PocketListItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>
		/// The AlphaImageList used by this PocketList.
		/// </summary>
		public AlphaImageList AlphaImageList
		{
			get
			{
				return alphaImageList;
			}
			set
			{
				if (this.alphaImageList != value)
				{
					this.alphaImageList = value;
					this.Invalidate();
				}
			}
		}

		public PocketListItem SelectedItem
		{
			get
			{
				// Returns null when SelectedIndex is -1 or is not below the current item count.
				if ((this.SelectedIndex >= 0) && (this.SelectedIndex < items.Count))
				{
					return this.items[this.SelectedIndex];
				}

				return null;
			}
			set
			{
				// A null value clears the selection. A value that is not found in Items by ==
				// leaves SelectedIndex unchanged, because the loop finds no match.
				if (value == null)
				{
					this.SelectedIndex = -1;
				}
				else
				{
					foreach (PocketListItem item in this.items)
					{
						if (item == value)
						{
							this.SelectedIndex = this.items.IndexOf(item);
							break;
						}
					}
				}
			}
		}

		protected override TouchListItem BuildItemForRow(object row)
		{
			string text = string.Empty;

			// The text is read through the base's properties lookup by the DisplayMember name.
			// Convert.ToString turns a null value into an empty string. The new item is added to
			// Items and then returned.
			if ((this.DisplayMember != null) && (this.DisplayMember != string.Empty))
			{
				text = Convert.ToString(this.properties[this.DisplayMember].GetValue(row));
			}
			else
			{
				text = row.ToString();
			}

			return this.items.Add(text);
		}

		protected override bool CheckBoxHeaderHitTest(int x, int y)
		{
			// GetColumnAt may return an index other than 0, for example when the point is outside
			// every column; in that case the result is false.
			int index = this.GetColumnAt(x, y);

			//only applies to first column
			if (index == 0)
			{
				return this.GetHeaderCheckBoxBounds(index).Contains(x, y);
			}

			return false;
		}

		protected override bool CheckBoxItemHitTest(int x, int y)
		{
			// GetItemAt returns -1 when no row is under the point.
			int index = this.GetItemAt(x, y);

			if (index != -1)
			{
				return this.GetItemCheckBoxBounds(index).Contains(x, y);
			}

			return false;
		}

		protected override void Dispose(bool disposing)
		{
			// Only the three check box images are released here.
			if (disposing)
			{
				this.imageCheckBox.Dispose();
				this.imageCheckBoxChecked.Dispose();
				this.imageCheckBoxCheckedDisabled.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void OnDrawColumnHeader(DrawTouchListColumnHeaderEventArgs e)
		{
			// The custom painting runs first, and the base implementation runs after it on the
			// same event args.
			this.DrawColumnHeaderInternal(e);
			base.OnDrawColumnHeader(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			this.DrawItemInternal(e);
			base.OnDrawItem(e);
		}

		protected override void OnDrawSubItem(DrawTouchListSubItemEventArgs e)
		{
			this.DrawSubItemInternal(e);
			base.OnDrawSubItem(e);
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
            PocketListItem li = this.Items[e.Index];
			// The scroll bar width is reserved here whether or not the bar is visible.
			// DrawItemInternal subtracts it only when the bar is visible.
			int availableWidth = e.ItemWidth - PocketList.Padding - this.vScroll.Size.Width;

			// Example: ItemWidth 480 and scroll bar width 20 give 480-8-20=452. With check boxes
			// this becomes 452-56=396, and with a selection box it becomes 396-29=367.
			if (this.CheckBoxes) { availableWidth -= (PocketList.CheckBoxSize + PocketList.Padding); }
			if (li.ShowSelectionBox) { availableWidth -= (PocketList.SelectionBoxWidth + (PocketList.Padding + PocketList.Padding)); }
			if (li.ImageIndex != -1) { if (this.AlphaImageList != null) { availableWidth -= (PocketList.Padding + AlphaImageList.ImageSize.Width); } else if (this.ImageList != null) availableWidth -= (PocketList.Padding + ImageList.ImageSize.Width); }
            if (li.ShowRightArrow && this.imageRightArrow != null) { availableWidth -= (PocketList.Padding + this.imageRightArrow.Width); }

			TextFormatFlags textFlags = TextFormatFlags.NoPrefix;
			// In variable-height mode the text wraps to several lines. Otherwise it is one line
			// cut with an ellipsis. DrawItemInternal builds the same flags.
			if (this.DrawMode == DrawMode.OwnerDrawVariable) { textFlags |= TextFormatFlags.WordBreak; } else { textFlags |= TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine; }

			// An empty text is measured as a single space, so an empty row still gets the height
			// of one line.
			string s = string.IsNullOrEmpty(li.Text) ? " " : li.Text;
			Size proposedSize = new Size(availableWidth, e.ItemHeight);
            Size textSize = TextRenderer.MeasureText(e.Graphics, s, li.Font, proposedSize, textFlags);
			// Example: a text height of 30 gives 8+30+8=46. A sub text of height 24 brings it to
			// 70, and the Max below raises it to the ItemHeight of 80.
			e.ItemHeight = PocketList.Padding + textSize.Height + PocketList.Padding;
			// The stored width is the available width, not the measured text width.
			// DrawItemInternal reads TextSize and SubTextSize in OwnerDrawVariable mode and does
			// not measure again.
			li.TextSize = new Size(availableWidth, textSize.Height);

			if (li.ShowSubText)
			{
				s = string.IsNullOrEmpty(li.SubText) ? " " : li.SubText;
				Size subTextSize = TextRenderer.MeasureText(e.Graphics, s, li.SubFont, proposedSize, textFlags);
				e.ItemHeight += subTextSize.Height;
				li.SubTextSize = subTextSize;
			}

			e.ItemHeight = Math.Max(e.ItemHeight, this.ItemHeight);
			base.OnMeasureItem(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Refresh repaints at once, so the new highlight is shown before the base raises the
			// event.
			this.Refresh();
			base.OnSelectedIndexChanged(e);
		}

		protected override void OnVerticalScrollEnded(EventArgs e)
		{
			// DrawSubItemInternal skips alpha images while scrolling, so this repaint draws them
			// once scrolling stops.
			this.Invalidate();
			base.OnVerticalScrollEnded(e);
		}

		internal void DrawColumnHeaderInternal(DrawTouchListColumnHeaderEventArgs e)
		{
			Rectangle rect = e.Bounds;
			PocketListColumnHeader li = this.Columns[e.ColumnIndex];
			e.DrawBackground();

			// Only column 0 holds the header check box. The box's state depends on the control's
			// Enabled flag, not on per-header draw state.
			if (this.CheckBoxes && e.ColumnIndex == 0)
			{
				// This Padding together with CheckBoxSize moves the text past the box.
				// GetHeaderCheckBoxBounds also places the box at X plus Padding.
				rect.X += PocketList.Padding;
				rect.Width -= PocketList.Padding;

				Rectangle checkBoxRect = this.GetHeaderCheckBoxBounds(e.ColumnIndex);
				CheckBoxState state = this.GetHeaderCheckBoxState(li.Checked);
				Image img;
				switch (state)
				{
					case CheckBoxState.CheckedNormal:
					case CheckBoxState.CheckedPressed:
						img = this.imageCheckBoxChecked;
						break;
					case CheckBoxState.CheckedDisabled:
						img = this.imageCheckBoxCheckedDisabled;
						break;
					default:
						img = this.imageCheckBox;
						break;
				}

				PocketCheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxRect, Color.Empty, SystemColors.ControlText, string.Empty, li.Font, TextFormatFlags.Default, img, false, state);
				rect.X += PocketList.CheckBoxSize;
				rect.Width -= PocketList.CheckBoxSize;
			}

			// The header text gets a left gap of Padding and is drawn on one vertically centered
			// line with an ellipsis.
			rect.X += PocketList.Padding ;
			rect.Width -= PocketList.Padding;

			TextRenderer.DrawText(e.Graphics, li.Text, li.Font, rect, SystemColors.ControlText, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
		}

		internal void DrawItemInternal(DrawItemEventArgs e)
		{
			Rectangle rect = e.Bounds;
			PocketListItem li = this.items[e.Index];

			// Text and images never run under a visible scroll bar.
			if (this.vScroll.Visible) { rect.Width -= vScroll.Width;  }

            DrawItemState state = e.State;
            bool focused = ((state & DrawItemState.Focus) == DrawItemState.Focus);
            bool selected = ((state & DrawItemState.Selected) == DrawItemState.Selected);
            Color textColor = this.GetTextColor(e.ForeColor, e.State);

            Color bgColor = e.BackColor;
            // Selected takes precedence over focused. For focused rows, ToArgb compares only the
            // colour value, so a white text colour selects the dark focus background and any other
            // colour selects the light one.
            if (selected)
            {
                bgColor = PocketIq2Style.Highlight;
            }
            else if (focused)
            {
                if (textColor.ToArgb() == Color.White.ToArgb())
                {
                    bgColor = PocketIq2Style.FocusDark;
                }
                else
                {
                    bgColor = PocketIq2Style.FocusLight;
                }
            }
            e.DrawBackground(bgColor);

            // The dashed yellow focus outline appears only in MultiSelect mode. It is inset by one
            // pixel and stops before the scroll bar.
            if (this.MultiSelect)
            {
                if (focused)
                {
                    using (Pen p = new Pen(Color.Yellow))
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        int vScrollWidth = (this.vScroll.Visible) ? this.vScroll.Width : 0;
                        e.Graphics.DrawRectangle(p, e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width - 2 - vScrollWidth, e.Bounds.Height - 3);
                    }
                }
            }

            if (this.CheckBoxes)
			{
                Rectangle checkBoxRect = this.GetItemCheckBoxBounds(e.Index);
                CheckBoxState checkState = this.GetItemCheckBoxState(e.State);
                Image img = null;
                switch (checkState)
                {
                    case CheckBoxState.CheckedNormal:
                    case CheckBoxState.CheckedPressed:
                        img = this.imageCheckBoxChecked;
                        break;
                    case CheckBoxState.CheckedDisabled:
                        img = this.imageCheckBoxCheckedDisabled;
                        break;
                    default:
                        img = this.imageCheckBox;
                        break;
                }

                PocketCheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxRect, bgColor, textColor, string.Empty, li.Font, 0, img, focused, checkState);
				// Right is an absolute coordinate. With bounds X of 0, the box ends at 8+48=56,
				// and the content then starts there.
				rect.X += checkBoxRect.Right;
				rect.Width -= checkBoxRect.Right;
			}

            if (li.ShowSelectionBox)
			{
				rect.X += PocketList.Padding;
				rect.Width -= PocketList.Padding;

                using (SolidBrush brush = new SolidBrush(textColor))
                {
                    // The box is filled in the text colour and centred vertically. In an 80-pixel
                    // row, the offset is (80-13)/2=33.
                    e.Graphics.FillRectangle(brush, rect.X, rect.Y + ((rect.Height - PocketList.SelectionBoxHeight) / 2), PocketList.SelectionBoxWidth, PocketList.SelectionBoxHeight);
                }

				rect.X += PocketList.SelectionBoxWidth;
				rect.Width -= PocketList.SelectionBoxWidth;
			}

			// Selected rows get no separator. The line is inset 16 pixels from each side of the
			// full bounds.
			if (li.ShowSeparator && !selected)
			{
                using (Pen separatorPen = new Pen(Color.Gainsboro))
                {
                    e.Graphics.DrawLine(separatorPen, e.Bounds.X + PocketList.Padding + PocketList.Padding, e.Bounds.Bottom - 1, e.Bounds.Right - PocketList.Padding - PocketList.Padding - 1, e.Bounds.Bottom - 1);
                }
			}

			//draw image unless it is not assigned
			if (this.AlphaImageList != null)
			{
				if (li.ImageIndex != -1)
				{
                    Rectangle imgRect = new Rectangle(rect.X + PocketList.Padding, rect.Y + ((rect.Height - this.AlphaImageList.ImageSize.Height) / 2), this.AlphaImageList.ImageSize.Width, this.AlphaImageList.ImageSize.Height);
                    AlphaImage img = this.AlphaImageList.Images[li.ImageIndex];
					img.Draw(e.Graphics, imgRect);
                    // In this branch the content shifts only when the item has an image.
                    rect.X = rect.X + (PocketList.Padding + this.AlphaImageList.ImageSize.Width);
                    rect.Width = rect.Width - (PocketList.Padding + this.AlphaImageList.ImageSize.Width);
				}
			}
			else if (this.ImageList != null) 
			{ 
				if (li.ImageIndex != -1)
				{
					Rectangle imgRect = new Rectangle(rect.X + PocketList.Padding, rect.Y + ((rect.Height - this.ImageList.ImageSize.Height) / 2), this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
					// The whole source image is drawn into the ImageSize slot.
					Rectangle selectRect = new Rectangle(0, 0, this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height);
					e.Graphics.DrawImage(this.ImageList.Images[li.ImageIndex], imgRect, selectRect, GraphicsUnit.Pixel);
				}

				// In this branch the text area shifts by one image slot even for items with
				// ImageIndex -1.
				rect.X = rect.X + (PocketList.Padding + this.ImageList.ImageSize.Width);
				rect.Width = rect.Width - (PocketList.Padding + this.ImageList.ImageSize.Width);
			}

            if (li.ShowRightArrow && this.imageRightArrow != null && this.imageRightArrowWhite != null) 
			{ 
				AlphaImage img = selected ? imageRightArrowWhite : imageRightArrow;
                // The arrow is right-aligned. Only Width is reduced, so the text's left edge stays
                // where it was.
                Rectangle imgRect = new Rectangle(rect.Right - PocketList.Padding - img.Width, rect.Y + ((rect.Height - img.Height) / 2), img.Width, img.Height);
                img.Draw(e.Graphics, imgRect);
				rect.Width -= (PocketList.Padding + imgRect.Width);
			}

			rect.X += PocketList.Padding;
			rect.Width -= PocketList.Padding;

			TextFormatFlags textFlags = TextFormatFlags.NoPrefix;
			if (this.DrawMode == DrawMode.OwnerDrawVariable) { textFlags |= TextFormatFlags.WordBreak; } else { textFlags |= TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine; }

			Size textSize = Size.Empty;
			Size subTextSize = Size.Empty;

			// The sizes cached by OnMeasureItem are used here. In the other modes, the text is
			// measured against the space left after icons, and the sub text against the height
			// left below the main text.
			if (this.DrawMode == DrawMode.OwnerDrawVariable)
			{
				textSize = li.TextSize;
				subTextSize = li.SubTextSize;
			}
			else
			{
				string s = string.IsNullOrEmpty(li.Text) ? " " : li.Text;
				Size maxSize = new Size(rect.Width, rect.Height);
				textSize = TextRenderer.MeasureText(e.Graphics, s, li.Font, maxSize, textFlags);

				string q = string.IsNullOrEmpty(li.SubText) ? " " : li.SubText;
				Size subTextSizeTextSize = new Size(rect.Width, rect.Height - textSize.Height);
				if (li.ShowSubText) { subTextSize = TextRenderer.MeasureText(e.Graphics, q, li.SubFont, subTextSizeTextSize, textFlags); }
			}

			// The main text and sub text are centred together as one block. With a height of 80, a
			// text of 30 and a sub text of 24, the offset is (80-54)/2=13.
			rect.Y += (rect.Height - (textSize.Height + subTextSize.Height)) / 2;
            TextRenderer.DrawText(e.Graphics, li.Text, li.Font, rect, textColor, textFlags);

            if (li.ShowSubText)
			{
				// The sub text starts below the main text and is indented by 8 pixels.
				Rectangle subTextRect = rect;
				subTextRect.X += PocketList.SubTextIndent;
				subTextRect.Y += textSize.Height;
				subTextRect.Height -= textSize.Height;
				subTextRect.Width -= PocketList.SubTextIndent;

				// The sub colour goes through GetTextColor, so the disabled and selected colours
				// override it.
				Color color = this.GetTextColor(li.SubColor, e.State);
                TextRenderer.DrawText(e.Graphics, li.SubText, li.SubFont, subTextRect, color, textFlags);
			}
		}

		internal void DrawSubItemInternal(DrawTouchListSubItemEventArgs e)
		{
			// The background follows this order: selection, then focus (always the light colour),
			// then the matching slice of BackgroundImage, then the sub item's BackColor unless it
			// is Transparent. If none applies, nothing is painted.
			Rectangle rect = e.Bounds;

			PocketListItem item = this.Items[e.ItemIndex];
			PocketListSubItem subItem = item.SubItems[e.SubItemIndex];

            DrawItemState state = e.ItemState;
            bool focused = ((state & DrawItemState.Focus) == DrawItemState.Focus);
            bool selected = ((state & DrawItemState.Selected) == DrawItemState.Selected);

            if (selected)
            {
                e.DrawBackground(PocketIq2Style.Highlight);
            }
            else if (focused)
            {
                e.DrawBackground(PocketIq2Style.FocusLight);
            }
            else if (this.BackgroundImage != null)
            {
                e.Graphics.DrawImage(this.BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
            }
            else if (subItem.BackColor != Color.Transparent)
            {
                e.DrawBackground(subItem.BackColor);
            }

            if (item.ShowSeparator && !selected)
            {
                using (Pen separatorPen = new Pen(Color.Gainsboro))
                {
                    // Only the last cell's line stops 16 pixels short, which matches the inset in
                    // DrawItemInternal. The other cells run to their edge, so the line looks
                    // continuous.
                    bool isLast = e.SubItemIndex == item.SubItems.Count - 1;
                    e.Graphics.DrawLine(separatorPen, e.Bounds.X, e.Bounds.Bottom - 1, isLast ? e.Bounds.Right - PocketList.Padding - PocketList.Padding - 1 : e.Bounds.Right - 1, e.Bounds.Bottom - 1);
                }
            }

            if (subItem.ImageIndex != -1)
			{
                // An image is drawn only when ImageIndex is within the list's count.
                // AlphaImageList is checked first.
                if (subItem.AlphaImageList != null && subItem.ImageIndex < subItem.AlphaImageList.Images.Count)
				{
					if (string.IsNullOrEmpty(subItem.Text))
					{
						// A cell with no text centres its image. Example: a width of 100 and an
						// image of 32 give x=34.
						int x = (rect.Width - subItem.AlphaImageList.ImageSize.Width) / 2;
						rect.X = rect.X + x;
						rect.Width = rect.Width - x;
					}
					else
					{
						rect.X = rect.X + PocketList.Padding;
						rect.Width = rect.Width - PocketList.Padding;
					}

                    // While the list is scrolling, the image is not drawn but its space is still
                    // reserved, so the text does not jump when OnVerticalScrollEnded repaints.
                    if (!this.scrollEngine.Scrolling)
                    {
                        Rectangle imgRect = new Rectangle(rect.X, rect.Y + ((rect.Height - subItem.AlphaImageList.ImageSize.Height) / 2), subItem.AlphaImageList.ImageSize.Width, subItem.AlphaImageList.ImageSize.Height);
                        AlphaImage img = subItem.AlphaImageList.Images[subItem.ImageIndex];
                        img.Draw(e.Graphics, imgRect);
                    }
					
					rect.X = rect.X + subItem.AlphaImageList.ImageSize.Width;
					rect.Width = rect.Width - subItem.AlphaImageList.ImageSize.Width;
				}
                else if (subItem.ImageList != null && subItem.ImageIndex < subItem.ImageList.Images.Count)
				{
					Image img = subItem.ImageList.Images[subItem.ImageIndex];

					if (string.IsNullOrEmpty(subItem.Text))
					{
						int x = (rect.Width - img.Width) / 2;
						rect.X = rect.X + x;
						rect.Width = rect.Width - x;
					}
					else
					{
						rect.X = rect.X + PocketList.Padding;
						rect.Width = rect.Width - PocketList.Padding;
					}

					Rectangle imgRect = new Rectangle(rect.X, rect.Y + ((rect.Height - img.Height) / 2), img.Width, img.Height);
					// The colour of the top-left pixel is treated as transparent through
					// SetColorKey.
					Color imageKeyColor = ((Bitmap)img).GetPixel(0, 0);

					ImageAttributes attributes = new ImageAttributes();
					attributes.SetColorKey(imageKeyColor, imageKeyColor);

					e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);

					rect.X = rect.X + img.Width;
					rect.Width = rect.Width - img.Width;
				}
			}

			// The text is drawn on one vertically centered line with an ellipsis.
			rect.X += PocketList.Padding;
			rect.Width -= PocketList.Padding;

            Color textColor = this.GetTextColor(subItem.ForeColor, e.ItemState);
            TextRenderer.DrawText(e.Graphics, subItem.Text, subItem.Font, rect, textColor, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
		}

		private Rectangle GetHeaderCheckBoxBounds(int index)
		{
			// The box is a 48-pixel square at X plus Padding, centred vertically. In a 70-pixel
			// header, the Y offset is (70-48)/2=11. When the column rectangle is empty, the result
			// is empty.
			Rectangle rect = this.GetColumnRectangle(index);
			Rectangle checkBoxRect = Rectangle.Empty;

			if (rect != Rectangle.Empty)
			{
				return new Rectangle(rect.X + PocketList.Padding, rect.Y + ((rect.Height - PocketList.CheckBoxSize) / 2), PocketList.CheckBoxSize, PocketList.CheckBoxSize);
			}

			return checkBoxRect;
		}

		private Rectangle GetItemCheckBoxBounds(int index)
		{
			// These are the same bounds as the header box, but they use the row rectangle.
			// DrawItemInternal and CheckBoxItemHitTest both rely on them.
			Rectangle rect = this.GetItemRectangle(index);
			Rectangle checkBoxRect = Rectangle.Empty;

			if (rect != Rectangle.Empty)
			{
				return new Rectangle(rect.X + PocketList.Padding, rect.Y + ((rect.Height - PocketList.CheckBoxSize) / 2), PocketList.CheckBoxSize, PocketList.CheckBoxSize);
			}

			return checkBoxRect;
		}

		private CheckBoxState GetHeaderCheckBoxState(bool isChecked)
		{
			if (this.Enabled)
			{
				return (isChecked) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
			}

			return (isChecked) ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
		}

		private CheckBoxState GetItemCheckBoxState(DrawItemState state)
		{
			// The item state comes from the draw flags, not from the control's Enabled property.
			bool isChecked = (state & DrawItemState.Checked) == DrawItemState.Checked;
			bool disabled = (state & DrawItemState.Disabled) == DrawItemState.Disabled;

			if (disabled)
			{
				return (isChecked) ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
			}
			else
			{
				return (isChecked) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
			}
		}

        protected Color GetTextColor(Color foreColor, DrawItemState state)
        {
            // Disabled takes precedence over selected. When neither flag is set, the given colour
            // is returned unchanged.
            bool disabled = ((state & DrawItemState.Disabled) == DrawItemState.Disabled);
            bool selected = ((state & DrawItemState.Selected) == DrawItemState.Selected);
            Color textColor = foreColor;

            if (disabled)
            {
                textColor = SystemColors.GrayText;
            }
            else if (selected)
            {
                textColor = PocketIq2Style.HighlightText;
            }

            return textColor;
        }

        /// <summary>
        /// These methods follow the Reset and ShouldSerialize naming pattern that the forms
        /// designer looks up by property name. The defaults must match the values set in the
        /// constructor.
        /// </summary>
        private void ResetAlphaImageList()
        {
            this.AlphaImageList = null;
        }
                
        private bool ShouldSerializeAlphaImageList()
        {
            return !(this.alphaImageList == null);
        }

        private void ResetHeaderFont()
        {
            this.HeaderFont = PocketIq2Style.DefaultListHeaderFont;
        }

        private bool ShouldSerializeHeaderFont()
        {
            return !(this.HeaderFont.Equals(PocketIq2Style.DefaultListHeaderFont));
        }

        private void ResetItemHeight()
        {
            this.ItemHeight = 80;
        }

        private bool ShouldSerializeItemHeight()
        {
            return !(this.ItemHeight == 80);
        }

        private void ResetColumnHeight()
        {
            this.ColumnHeight = 70;
        }

        private bool ShouldSerializeColumnHeight()
        {
            return !(this.ColumnHeight == 70);
        }
	}
}
