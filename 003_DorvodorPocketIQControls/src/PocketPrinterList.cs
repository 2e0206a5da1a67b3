/*
 * Shows a touch-scrollable list of printers, each row drawn with a right-arrow slot, a checkmark
 * on the default printer, a printer icon and the item's text. The list keeps its own column and
 * item collections and hands them to TouchList through BaseColumns and BaseItems, while data-bound
 * rows become items through BuildItemForRow. In normal draw mode each row is painted by
 * DrawItemInternal using the icons loaded in the constructor.
 */
using System;
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketPrinterList : TouchList
	{
		private const int Padding = 10;

		private TouchListColumnHeaderCollection columns;
		private PocketPrinterListItemCollection items;

		private AlphaImage alphaImageRightArrow;
		private AlphaImage alphaImageRightArrowWhite;
		private AlphaImage alphaImageCheckmark;
		private AlphaImage alphaImageCheckmarkWhite;
		private AlphaImage alphaImagePrinter;

		public PocketPrinterList()
		{
			columns = new TouchListColumnHeaderCollection(this);
			items = new PocketPrinterListItemCollection(this);

			// Reuses the padding value as the touch-scroll vertical threshold.
			TouchScrollVerticalTheshold = Padding;

			// Icons load only when not running on Win32NT, and Dispose applies the same check
			// before releasing them.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				alphaImageRightArrow = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_HD.png");
				alphaImageRightArrowWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.Arrow_Right_White_HD.png");
				alphaImageCheckmark = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.checkmark_hd.png");
				alphaImageCheckmarkWhite = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.checkmark_white_hd.png");
				alphaImagePrinter = AlphaImage.CreateFromResource("Dorvodor.PocketIQ.Controls.Resources.printer_hd.png");
			}
		}

		public override System.Collections.Generic.IList<TouchListColumnHeader> BaseColumns
		{
			get
			{
				return columns;
			}
		}

		public override System.Collections.Generic.IList<TouchListItem> BaseItems
		{
			get
			{
				return items;
			}
		}

		public PocketPrinterListItemCollection Items
		{
			get
			{
				return items;
			}
		}

		public PocketPrinterListItem SelectedItem
		{
			get
			{
				// Make sure that the selected item is still within the range of valid items
				// this is to handle the scenario where SelectedIndex was set but Items
				// was populated later and we can't handle the SelectedIndexChange due to the
				// fact that we don't have a row when Items is populated
				if (SelectedIndex >= 0 && SelectedIndex < items.Count)
				{
					return items[SelectedIndex];
				}
				else
				{
					return null;
				}
			}

			set
			{
				// Setting an item that is not in the list leaves SelectedIndex unchanged.
				foreach (PocketPrinterListItem item in items)
				{
					if (item == value)
					{
						SelectedIndex = items.IndexOf(item);
						break;
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				alphaImageCheckmark.Dispose();
				alphaImageCheckmarkWhite.Dispose();
				alphaImagePrinter.Dispose();
				alphaImageRightArrow.Dispose();
				alphaImageRightArrowWhite.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override TouchListItem BuildItemForRow(object row)
		{
			string text = string.Empty;

			// With a DisplayMember set, the text is that property's value read from the row;
			// otherwise it is the row's own ToString.
			if (DisplayMember != null && DisplayMember != string.Empty)
			{
				text = properties[DisplayMember].GetValue(row).ToString();
			}
			else
			{
				text = row.ToString();
			}

			return items.Add(text);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (DrawMode == DrawMode.Normal)
			{
				DrawItemInternal(e);
			}
			else
			{
				base.OnDrawItem(e);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Repaints the whole list so the old and new selected rows both redraw before handlers
			// run.
			Refresh();

			base.OnSelectedIndexChanged(e);
		}

		internal void DrawItemInternal(DrawItemEventArgs e)
		{
			// Get item bounds minus VScroll area
			Rectangle inner = e.Bounds;

			// Keeps the text and icons from running under the visible vertical scroll bar.
			if (vScroll.Visible)
			{
				inner.Width -= vScroll.Width;
			}

			bool disabled = ((e.State & DrawItemState.Disabled) == DrawItemState.Disabled);
			bool focus = ((e.State & DrawItemState.Focus) == DrawItemState.Focus);
			bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

			// Background priority is selected highlight, then focus color, then the matching slice
			// of the background image, then the back color unless it is transparent.
			if (selected)
			{
				e.DrawBackground(PocketIq2Style.Highlight);
			}
			else if (focus)
			{
				e.DrawBackground(PocketIq2Style.FocusLight);
			}
			else if (BackgroundImage != null)
			{
				e.Graphics.DrawImage(BackgroundImage, e.Bounds, e.Bounds, GraphicsUnit.Pixel);
			}
			else if (e.BackColor != Color.Transparent)
			{
				e.DrawBackground(e.BackColor);
			}

			PocketPrinterListItem item = items[e.Index];

			Color color = SystemColors.ControlText;

			// A selected row without focus keeps the normal text color; only rows that are both
			// selected and focused use the highlight text color.
			if (disabled)
			{
				color = SystemColors.GrayText;
			}
			else if (selected)
			{
				if (focus)
				{
					color = PocketIq2Style.HighlightText;
				}
			}

			AlphaImage image = (selected) ? alphaImageRightArrowWhite : alphaImageRightArrow;
			Rectangle imageRectangle;
			if (item.ShowRightArrow)
			{
				imageRectangle = new Rectangle(inner.Right - Padding - image.Width, inner.Y + (inner.Height - image.Height) / 2, image.Width, image.Height);
				image.Draw(e.Graphics, imageRectangle);
			}
			// Space for the arrow is reserved even when it is not drawn, so text in every row ends
			// at the same right edge; for example, a 220 px row with a 16 px arrow leaves 194 px.
			inner.Width -= (Padding + image.Width);

			if (!item.IsLabel)
			{
				image = (selected && focus) ? alphaImageCheckmarkWhite : alphaImageCheckmark;

				if (item.IsDefault)
				{
					imageRectangle = new Rectangle(inner.X + Padding, inner.Y + (inner.Height - image.Height) / 2, image.Width, image.Height);
					image.Draw(e.Graphics, imageRectangle);
				}
				// The checkmark slot is reserved whether or not the item is the default, so names
				// line up; with a 16 px checkmark, X moves right by 36.
				inner.X += Padding + image.Width + Padding;
				inner.Width -= (Padding + image.Width + Padding);

				if (!item.IsLabel)
				{
					imageRectangle = new Rectangle(inner.Right - Padding - alphaImagePrinter.Width, inner.Y + (inner.Height - alphaImagePrinter.Height) / 2, alphaImagePrinter.Width, alphaImagePrinter.Height);
					alphaImagePrinter.Draw(e.Graphics, imageRectangle);
				}
				inner.Width -= (Padding + alphaImagePrinter.Width + Padding);
			}

			// Final left margin before the text; text longer than the remaining space is cut with
			// an ellipsis on a single line.
			inner.X += Padding;
			inner.Width -= Padding;

			const TextFormatFlags TEXT_FORMAT_FLAGS = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
			TextRenderer.DrawText(e.Graphics, item.Text, item.Font, inner, color, TEXT_FORMAT_FLAGS);
		}
	}
}
