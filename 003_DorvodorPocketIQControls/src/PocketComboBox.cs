/*
 * A combo box built on PocketList: the control paints only the selected item and a drawn arrow,
 * and a borderless topmost Form hosting a second PocketList serves as the drop-down. ShowDropDown
 * copies recolored clones of the items into that popup list, then sizes it and places it below or
 * above the control. Presses outside the popup, a tap on an item, the Return key, focus loss and
 * resizing all close it through HideDropDown. committedIndex holds the last index reported by
 * SelectionChangeCommitted, so index changes made while the popup is open raise that event only
 * once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using DrawItemEventArgs = Dorvodor.CE.Windows.Forms.DrawItemEventArgs;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using DrawMode = Dorvodor.CE.Windows.Forms.DrawMode;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketComboBox : PocketList
	{
		private const int EmptyListItemCount = 3;
		private const int DefaultMaxDropDownItems = 8;
		private const int TextPaddingX = 1;
		private const int TextPaddingY = 6;
		/// <summary>
		/// Set only for the duration of a SelectedIndex = -1 assignment, so that
		/// OnSelectedIndexChanged handles that change instead of dropping it.
		/// </summary>
		private bool allowNegativeOne;
		/// <summary>
		/// True from the mouse press that opens the drop-down until mouse up or an Enabled change;
		/// while set, the arrow is drawn shifted by one pixel and the button state includes Pushed.
		/// </summary>
		private bool dropDownButtonClicked;
		/// <summary>
		/// Zero means the drop-down follows the control's width.
		/// </summary>
		private int dropDownWidth;
		private int maxDropDownItems;
		private PocketList pocketList;
		/// <summary>
		/// Owns pocketList as its only child; both are disposed in Dispose.
		/// </summary>
		private Form pocketListForm;
		private int defaultItemHeight;
		/// <summary>
		/// Starts at -1 and goes back to -1 when the item at this index is removed.
		/// </summary>
		private int committedIndex;
		/// <summary>
		/// Kept apart from base.ItemHeight, which OnResize sets to the client height; ShowDropDown
		/// passes this value to the popup rows.
		/// </summary>
		private int itemHeight;

		public PocketComboBox()
		{
			// This runs before pocketList exists, which is why the Font setter checks it for null.
			this.Font = PocketIq2Style.DefaultListItemFont;
			this.ItemHeight = 80;
			this.maxDropDownItems = 8;
			this.pocketList = new PocketList();
			this.pocketList.BorderStyle = BorderStyle.FixedSingle;
			this.pocketList.Font = this.Font;
			this.pocketList.HideSelection = false;
			this.pocketList.Name = "pocketList";
			this.pocketList.MouseDown += new MouseEventHandler(this.pocketList_MouseDown);
			this.pocketList.MouseUp += new MouseEventHandler(this.pocketList_MouseUp);
			// Read before ItemHeight is ever copied to the popup, so it keeps the popup list's own
			// default for ResetItemHeight and ShouldSerializeItemHeight.
			this.defaultItemHeight = this.pocketList.ItemHeight;
			this.committedIndex = -1;
			this.pocketListForm = new Form();
			this.pocketListForm.ControlBox = false;
			this.pocketListForm.FormBorderStyle = FormBorderStyle.None;
			this.pocketListForm.TopMost = true;
			this.pocketListForm.Controls.Add(this.pocketList);
			// Reading Handle creates the popup form's window here, so its extended style is
			// changed before the form is first shown.
			Dorvodor.CE.Windows.Win32.Win32Window.UpdateWindowStyleExtended(this.pocketListForm.Handle, 0, 201326592);
			base.BorderStyle = BorderStyle.FixedSingle;
			base.VerticalScrollbar = false;
		}

		public event DrawButtonEventHandler DrawButton;

		public event EventHandler SelectionChangeCommitted;

		public override BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		public override DrawMode DrawMode
		{
			get
			{
				return base.DrawMode;
			}
			set
			{
				if (base.DrawMode != value)
				{
					base.DrawMode = value;
					// The popup follows the same draw mode, so owner-drawn items look the same in
					// both lists.
					this.pocketList.DrawMode = value;
				}
			}
		}

		protected virtual Rectangle DropDownButtonBounds
		{
			get
			{
				return Rectangle.Empty;
			}
		}

		public bool DropDownShown
		{
			get
			{
				if (this.pocketListForm != null)
				{
					return this.pocketListForm.Visible;
				}
				return false;
			}
		}

		public int DropDownWidth
		{
			get
			{
				if (this.dropDownWidth == 0)
				{
					return base.Width;
				}
				return this.dropDownWidth;
			}
			set
			{
				this.dropDownWidth = value;
			}
		}
		/// <summary>
		/// Order matters: the base font must be set before GetDesiredHeight measures with it.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				if (this.pocketList != null)
				{
					this.pocketList.Font = value;
				}
				base.Height = this.GetDesiredHeight();
			}
		}

		public override int ItemHeight
		{
			get
			{
				return this.itemHeight;
			}
			set
			{
				this.itemHeight = value;
			}
		}

		public int MaxDropDownItems
		{
			get
			{
				return this.maxDropDownItems;
			}
			set
			{
				this.maxDropDownItems = value;
			}
		}

		/// <summary>
		/// Hides the base property so that an explicit -1 is let through OnSelectedIndexChanged,
		/// which otherwise ignores -1.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}
			set
			{
				if (value == -1)
				{
					this.allowNegativeOne = true;
				}
				base.SelectedIndex = value;
				if (value == -1)
				{
					this.allowNegativeOne = false;
				}
			}
		}

		/// <summary>
		/// The control never exposes text; what it shows comes from the selected item.
		/// </summary>
		public override string Text
		{
			get
			{
				return string.Empty;
			}
			set
			{
				base.Text = string.Empty;
			}
		}
		/// <summary>
		/// Returns the first item whose text starts with s, ignoring case, and skips items with
		/// null text; an empty s matches the first item with non-null text.
		/// </summary>
		public int FindItemText(string s)
		{
			for (int i = 0; i < this.BaseItems.Count; i++)
			{
				string text = this.BaseItems[i].Text;
				if (text != null && text.StartsWith(s, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Focus and Selected are added only while focused and with the drop-down closed, so an
		/// open popup shows the field unhighlighted.
		/// </summary>
		private void DrawComboBoxItem(Graphics graphics)
		{
			DrawItemState drawItemState = DrawItemState.None;
			if (!base.Enabled)
			{
				drawItemState |= DrawItemState.Disabled;
			}
			if (this.Focused)
			{
				if (!this.DropDownShown)
				{
					drawItemState |= DrawItemState.Focus;
				}
				if (!this.DropDownShown && this.SelectedIndex != -1)
				{
					drawItemState |= DrawItemState.Selected;
				}
			}
			DrawItemEventArgs e = new DrawItemEventArgs(graphics, this.Font, base.ClientRectangle, this.SelectedIndex, drawItemState);
			this.OnDrawComboBoxItem(e);
		}

		/// <summary>
		/// DropDownButtonBounds is empty unless a subclass overrides it.
		/// </summary>
		private void DrawDropDownButton(Graphics graphics)
		{
			ButtonState btnState = ButtonState.Normal;
			if (!base.Enabled)
			{
				btnState |= ButtonState.Inactive;
			}
			if (this.dropDownButtonClicked)
			{
				btnState |= ButtonState.Pushed;
			}
			DrawButtonEventArgs e = new DrawButtonEventArgs(graphics, this.Font, this.DropDownButtonBounds, btnState, this.ForeColor, this.BackColor);
			this.OnDrawButton(e);
		}

		/// <summary>
		/// Default button drawing when no DrawButton handler is attached: a native scroll-combo
		/// frame control over DropDownButtonBounds, drawn through an HDC that is released right
		/// after.
		/// </summary>
		private void DrawDropDownButtonInternal(DrawButtonEventArgs e)
		{
			Rectangle dropDownButtonBounds = this.DropDownButtonBounds;
			NativeMethods.RECT lpRect = new NativeMethods.RECT();
			lpRect.bottom = dropDownButtonBounds.Bottom;
			lpRect.left = dropDownButtonBounds.Left;
			lpRect.right = dropDownButtonBounds.Right;
			lpRect.top = dropDownButtonBounds.Top;
			NativeMethods.DFCS dfcs = NativeMethods.DFCS.SCROLLCOMBOBOX;
			if (!base.Enabled)
			{
				dfcs |= NativeMethods.DFCS.INACTIVE;
			}
			IntPtr hdc = e.Graphics.GetHdc();
			NativeMethods.DrawFrameControl(hdc, ref lpRect, NativeMethods.DFC.SCROLL, dfcs);
			e.Graphics.ReleaseHdc(hdc);
		}

		/// <summary>
		/// Releases the popup's capture before hiding and raises SelectionChangeCommitted only if
		/// the index moved since the drop-down opened.
		/// </summary>
		private void HideDropDown()
		{
			if (this.DropDownShown)
			{
				this.pocketList.Capture = false;
				this.pocketListForm.Hide();
				if (this.committedIndex != this.SelectedIndex)
				{
					this.committedIndex = this.SelectedIndex;
					this.OnSelectionChangeCommitted(EventArgs.Empty);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.pocketListForm != null)
				{
					this.pocketListForm.Dispose();
				}
				if (this.pocketList != null)
				{
					this.pocketList.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Left empty so a click has no base effect; opening and closing happen in OnMouseDown and
		/// OnMouseUp.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
		}

		protected virtual void OnDrawButton(DrawButtonEventArgs e)
		{
			// An attached handler replaces the default drawing instead of adding to it.
			if (this.DrawButton != null)
			{
				this.DrawButton(this, e);
				return;
			}
			this.DrawDropDownButtonInternal(e);
		}

		/// <summary>
		/// The background turns highlight when focused or selected, then a thick V arrow is drawn
		/// at the right, and the image and text fill the rest.
		/// </summary>
		protected virtual void OnDrawComboBoxItem(DrawItemEventArgs e)
		{
			Rectangle bounds = e.Bounds;
			bool disabled = (e.State & DrawItemState.Disabled) == DrawItemState.Disabled;
			bool focused = (e.State & DrawItemState.Focus) == DrawItemState.Focus;
			bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			Color backColor = e.BackColor;
			if (selected || focused)
			{
				backColor = PocketIq2Style.Highlight;
			}
			e.DrawBackground(backColor);
			Color color = disabled ? SystemColors.GrayText : (focused ? SystemColors.HighlightText : Color.Black);
			using (Pen pen = new Pen(color, 2f))
			{
				// Worked example with height 30: width 22 becomes the odd 23, arrowHeight is 11, X
				// = Right-30+3-4 = Right-31 and Y = top+9; an odd width gives the tip an exact
				// centre column.
				int arrowWidth = bounds.Height - 8;
				if (arrowWidth % 2 == 0)
				{
					arrowWidth++;
				}
				int arrowHeight = arrowWidth / 2;
				Rectangle rectangle = new Rectangle(bounds.Right - bounds.Height + (bounds.Height - arrowWidth) / 2 - 4, bounds.Y + (bounds.Height - arrowHeight) / 2, arrowWidth, arrowHeight);
				if (this.dropDownButtonClicked)
				{
					rectangle.X++;
					rectangle.Y++;
				}
				int arrowTipX = rectangle.X + rectangle.Width / 2;
				// Three offset lines per side give a thick, filled-looking stroke.
				e.Graphics.DrawLine(pen, rectangle.X + 1, rectangle.Y + 1, arrowTipX, rectangle.Y + arrowHeight);
				e.Graphics.DrawLine(pen, rectangle.X + 2, rectangle.Y + 1, arrowTipX, rectangle.Y + arrowHeight - 1);
				e.Graphics.DrawLine(pen, rectangle.X + 2, rectangle.Y, arrowTipX, rectangle.Y + arrowHeight - 2);
				e.Graphics.DrawLine(pen, arrowTipX, rectangle.Y + arrowHeight, rectangle.Right - 2, rectangle.Y + 1);
				e.Graphics.DrawLine(pen, arrowTipX, rectangle.Y + arrowHeight - 1, rectangle.Right - 3, rectangle.Y + 1);
				e.Graphics.DrawLine(pen, arrowTipX, rectangle.Y + arrowHeight - 2, rectangle.Right - 3, rectangle.Y);
				// Keeps the text out of the arrow: with the numbers above, the width shrinks by
				// 24.
				bounds.Width -= 1 + rectangle.Width;
			}
			if (e.Index != -1)
			{
				PocketListItem pocketListItem = this.Items[e.Index];
				if (pocketListItem.ImageIndex != -1)
				{
					if (base.AlphaImageList != null)
					{
						// The image sits one pixel from the left, centred vertically; X moves by
						// width+1 but the width shrinks by width+6, leaving a right margin.
						Rectangle rectangle2 = new Rectangle(bounds.X + 1, bounds.Y + (bounds.Height - this.AlphaImageList.ImageSize.Height) / 2, this.AlphaImageList.ImageSize.Width, this.AlphaImageList.ImageSize.Height);
						AlphaImage alphaImage = this.AlphaImageList.Images[pocketListItem.ImageIndex];
						alphaImage.Draw(e.Graphics, rectangle2);
						bounds.X += 1 + this.AlphaImageList.ImageSize.Width;
						bounds.Width -= 6 + this.AlphaImageList.ImageSize.Width;
					}
					else if (base.ImageList != null)
					{
						Rectangle destRect = new Rectangle(bounds.X + 1, bounds.Y + (bounds.Height - base.ImageList.ImageSize.Height) / 2, base.ImageList.ImageSize.Width, base.ImageList.ImageSize.Height);
						Rectangle srcRect = new Rectangle(0, 0, base.ImageList.ImageSize.Width, base.ImageList.ImageSize.Height);
						Image image = base.ImageList.Images[pocketListItem.ImageIndex];
						e.Graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
						bounds.X += 1 + base.ImageList.ImageSize.Width;
						bounds.Width -= 6 + base.ImageList.ImageSize.Width;
					}
				}
				// A further six pixels of padding before the text, which is cut off with an
				// ellipsis on a single line.
				bounds.X += 6;
				bounds.Width -= 6;
				Color textColor = base.GetTextColor(e.ForeColor, e.State);
				TextRenderer.DrawText(e.Graphics, pocketListItem.Text, pocketListItem.Font, bounds, textColor, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// A disabled control cannot keep a pushed button look.
			this.dropDownButtonClicked = false;
			base.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			base.Invalidate();
		}

		protected override void OnItemRemoved(int index)
		{
			// Indices of items after the removed one are left as they are.
			if (index == this.committedIndex)
			{
				this.committedIndex = -1;
			}
			base.OnItemRemoved(index);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyValue is read as a character, so letters and digits jump to the first item
			// starting with that key; pressing B selects the first item beginning with "b" or "B".
			char c = (char)e.KeyValue;
			if (char.IsLetterOrDigit(c))
			{
				int index = this.FindItemText(c.ToString());
				if (index != -1)
				{
					this.SelectedIndex = index;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			Keys keyCode = e.KeyCode;
			if (keyCode == Keys.Return)
			{
				if (this.DropDownShown)
				{
					this.HideDropDown();
				}
				else
				{
					// Capture goes to the popup list first, so a later press outside it reaches
					// pocketList_MouseDown and closes it.
					this.pocketList.Capture = true;
					this.ShowDropDown();
				}
				base.Invalidate();
			}
			base.OnKeyUp(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// Closing here also commits a changed selection.
			this.HideDropDown();
			base.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A press anywhere in the client area toggles the drop-down; Focus is requested
				// for every left press.
				if (base.ClientRectangle.Contains(e.X, e.Y))
				{
					if (this.DropDownShown)
					{
						this.HideDropDown();
					}
					else
					{
						this.dropDownButtonClicked = true;
						this.ShowDropDown();
					}
					base.Invalidate();
				}
				base.Focus();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Only the press that opened the drop-down hands capture to the popup on release.
			if (e.Button == MouseButtons.Left && this.dropDownButtonClicked)
			{
				this.pocketList.Capture = true;
				this.dropDownButtonClicked = false;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Paints into an offscreen bitmap the size of the control and copies only the clipped
			// area to the screen, which avoids flicker.
			using (Bitmap bitmap = new Bitmap(base.Width, base.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(this.BackColor);
					this.DrawComboBoxItem(graphics);
					e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// A zero-sized client area is skipped; there is nothing to measure or lay out.
			if (base.ClientRectangle.Height == 0 || base.ClientRectangle.Width == 0)
			{
				return;
			}
			int extraNonClientHeight = this.GetDesiredHeight();
			Size size = base.Size;
			if (size.Height != extraNonClientHeight)
			{
				// Height is fixed to GetDesiredHeight; if this resize raises OnResize again, the
				// height already matches on that pass.
				base.Size = new Size(base.Size.Width, extraNonClientHeight);
			}
			if (this.pocketList != null)
			{
				// The expression reduces to ClientRectangle.Height, so the base item fills the
				// client area.
				base.ItemHeight = base.Height - (base.Height - base.ClientRectangle.Height);
			}
			if (this.pocketList != null && this.dropDownWidth == 0)
			{
				this.pocketList.Width = base.Width;
			}
			this.HideDropDown();
		}

		protected virtual void OnSelectionChangeCommitted(EventArgs e)
		{
			if (this.SelectionChangeCommitted != null)
			{
				this.SelectionChangeCommitted(this, e);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// A -1 from the base is ignored unless it came through SelectedIndex = -1.
			if (this.SelectedIndex != -1 || this.allowNegativeOne)
			{
				base.OnSelectedIndexChanged(e);
				// While open, the popup only mirrors the change; while closed, for example after a
				// letter key, the change is committed at once.
				if (this.DropDownShown)
				{
					this.pocketList.SelectedIndex = this.SelectedIndex;
					this.pocketList.EnsureVisible(this.SelectedIndex);
				}
				else if (this.committedIndex != this.SelectedIndex)
				{
					this.committedIndex = this.SelectedIndex;
					this.OnSelectionChangeCommitted(EventArgs.Empty);
				}
				base.Invalidate();
			}
		}

		private void ShowDropDown()
		{
			// Without a Parent there is no screen position, so nothing is shown.
			if (base.Parent != null)
			{
				this.committedIndex = this.SelectedIndex;
				this.pocketList.ImageList = base.ImageList;
				this.pocketList.ItemHeight = this.ItemHeight;
				this.pocketList.AlphaImageList = base.AlphaImageList;
				this.pocketList.DrawMode = this.DrawMode;
				this.pocketList.BeginUpdate();
				this.pocketList.Items.Clear();
				foreach (object obj in this.Items)
				{
					PocketListItem pocketListItem = (PocketListItem)obj;
					// Clones are recolored so that the dark popup styling leaves the combo's own
					// items unchanged.
					PocketListItem popupItem = (PocketListItem)pocketListItem.Clone();
					popupItem.BackColor = Color.FromArgb(0x50, 0x50, 0x50);
					popupItem.ForeColor = Color.White;
					popupItem.SubColor = Color.White;
					this.pocketList.Items.Add(popupItem);
				}
				this.pocketList.EndUpdate();
				int listHeight = 0;
				int borderHeight = this.pocketList.Height - this.pocketList.ClientRectangle.Height;
				if (this.DrawMode == DrawMode.OwnerDrawVariable)
				{
					listHeight = this.pocketList.GetTotalItemHeight() + borderHeight;
				}
				else
				{
					// Example: 20 items, MaxDropDownItems 8, row height 80 and a 2 px border give
					// 8*80+2 = 642; an empty list still reserves 3 rows.
					int rows = Math.Min(this.maxDropDownItems, this.pocketList.Items.Count);
					if (rows == 0)
					{
						rows = 3;
					}
					listHeight = rows * this.pocketList.ItemHeight + borderHeight;
				}
				// The control's top-left corner in screen coordinates; room below is measured to
				// the bottom of the primary screen.
				Point point = base.Parent.PointToScreen(base.Location);
				int roomAbove = point.Y;
				int roomBelow = Screen.PrimaryScreen.Bounds.Bottom - (point.Y + base.Height);
				// Below when it fits; otherwise above if there is more room there, clipped to that
				// room; otherwise below, clipped. The one-pixel offsets overlap the control's
				// border.
				if (listHeight <= roomBelow)
				{
					this.pocketList.Height = listHeight;
					this.pocketListForm.Location = new Point(point.X, point.Y + base.Height - 1);
				}
				else if (roomAbove > roomBelow)
				{
					this.pocketList.Height = Math.Min(listHeight, roomAbove);
					this.pocketListForm.Location = new Point(point.X, point.Y - this.pocketList.Height + 1);
				}
				else
				{
					this.pocketList.Height = roomBelow;
					this.pocketListForm.Location = new Point(point.X, point.Y + base.Height - 1);
				}
				this.pocketList.Width = this.DropDownWidth;
				this.pocketListForm.Size = this.pocketList.Size;
				// Selection is synced and scrolled into view before the form appears.
				this.pocketList.SelectedIndex = this.SelectedIndex;
				this.pocketList.EnsureVisible(this.SelectedIndex);
				this.pocketListForm.Show();
			}
		}

		private void ResetBorderStyle()
		{
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		private bool ShouldSerializeBorderStyle()
		{
			return this.BorderStyle != BorderStyle.FixedSingle;
		}

		private void ResetDrawMode()
		{
			this.DrawMode = DrawMode.Normal;
		}

		private bool ShouldSerializeDrawMode()
		{
			return this.DrawMode != DrawMode.Normal;
		}

		/// <summary>
		/// These Reset and ShouldSerialize pairs give the defaults used for designer serialization:
		/// FixedSingle, Normal, the control width, and the default list font.
		/// </summary>
		private void ResetDropDownWidth()
		{
			this.DropDownWidth = base.Width;
		}

		private bool ShouldSerializeDropDownWidth()
		{
			return this.DropDownWidth != base.Width;
		}

		private void ResetFont()
		{
			this.Font = PocketIq2Style.DefaultListItemFont;
		}

		private bool ShouldSerializeFont()
		{
			return !this.Font.Equals(PocketIq2Style.DefaultListItemFont);
		}
		/// <summary>
		/// In Normal mode this copies the popup's current row height; otherwise it restores the
		/// height captured in the constructor.
		/// </summary>
		private void ResetItemHeight()
		{
			if (this.DrawMode == DrawMode.Normal)
			{
				this.ItemHeight = this.pocketList.ItemHeight;
				return;
			}
			this.ItemHeight = this.defaultItemHeight;
		}

		private bool ShouldSerializeItemHeight()
		{
			return this.DrawMode != DrawMode.Normal && this.defaultItemHeight != this.pocketList.ItemHeight;
		}

		/// <summary>
		/// Example: the height of "W" is 18.6 and the border is 2, so int(20.6) = 20, plus two
		/// padding pixels gives 22.
		/// </summary>
		protected virtual int GetDesiredHeight()
		{
			int result;
			using (Graphics graphics = base.CreateGraphics())
			{
				SizeF sizeF = graphics.MeasureString("W", this.Font);
				int borderHeight = base.Height - base.ClientRectangle.Height;
				result = 1 + (int)(sizeF.Height + borderHeight) + 1;
			}
			return result;
		}

		/// <summary>
		/// While the popup holds capture, presses outside its client area arrive here and close it.
		/// </summary>
		private void pocketList_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && !this.pocketList.ClientRectangle.Contains(e.X, e.Y))
			{
				this.HideDropDown();
				base.Invalidate();
			}
		}

		private void pocketList_MouseUp(object sender, MouseEventArgs e)
		{
			// A release after a drag (scrollEngine.MouseMoved) only scrolls. A tap closes the list
			// first, so the SelectedIndex assignment below commits through OnSelectedIndexChanged;
			// the coordinates are in the popup list's own space.
			if (e.Button == MouseButtons.Left && !this.pocketList.scrollEngine.MouseMoved)
			{
				this.HideDropDown();
				base.Invalidate();
				int itemAt = this.pocketList.GetItemAt(e.X, e.Y);
				if (itemAt != -1 && itemAt != this.SelectedIndex)
				{
					this.SelectedIndex = itemAt;
				}
			}
		}
	}
}
