/*
 * Draws a horizontal position bar and turns pointer input into a Value. Minimum, Maximum and Value
 * together keep minimum <= value <= maximum. XFromValue maps a value to an x position over
 * TrackBounds, and MoveTo maps an x position back to a value. A press starts tracking, each move
 * sends ThumbTrack and the release sends ThumbPosition; every one of these steps raises Scroll.
 * The bookmark collection attaches each bookmark to this bar and repaints it on every change. All
 * painting goes through an off-screen bitmap.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls.Properties;
using ScrollEventArgs = Dorvodor.CE.Windows.Forms.ScrollEventArgs;
using ScrollEventHandler = Dorvodor.CE.Windows.Forms.ScrollEventHandler;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Position bar of a recording: a track from Minimum to Maximum with a marker at Value, a flag
	/// at each bookmark and Text (the elapsed time) above the track. Touching or dragging along
	/// the track moves Value and raises Scroll.
	/// </summary>
	public class PocketPlaybackBar : Control
	{
		/// <summary>
		/// TrackHeight is the bar's thickness in pixels, and TrackMargin is the gap kept to its
		/// left, to its right and below it.
		/// </summary>
		private const int TrackHeight = 8;
		private const int TrackMargin = 16;
		private int minimum;
		private int maximum = 100;
		private int value;
		/// <summary>
		/// True from a mouse press until its release; mouse moves count only while this is set.
		/// </summary>
		private bool tracking;
		private BookmarkItemCollection bookmarkItems;
		private Image imageFlag;
		private Image imageMarker;

		public event ScrollEventHandler Scroll;

		public PocketPlaybackBar()
		{
			this.bookmarkItems = new BookmarkItemCollection(this);
			this.imageFlag = Resources.small_icon_flag;
			this.imageMarker = Resources.small_icon_progress_triangle;
			this.Font = PocketIq2Style.DefaultFont;
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;
		}

		#region Properties

		public Collection<BookmarkItem> BookmarkItems
		{
			get { return this.bookmarkItems; }
		}

		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
				if (this.maximum < value)
					this.maximum = value;
				// Re-assigning the value clamps it to the new range: with 0..100 and value 10,
				// setting Minimum to 50 lifts Value to 50. Invalidate follows because Value
				// repaints only when it changes.
				this.Value = this.value;
				this.Invalidate();
			}
		}

		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
				if (this.minimum > value)
					this.minimum = value;
				this.Value = this.value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Kept within Minimum..Maximum.
		/// </summary>
		public int Value
		{
			get { return this.value; }
			set
			{
				int newValue = Math.Max(this.minimum, Math.Min(this.maximum, value));
				if (this.value != newValue)
				{
					this.value = newValue;
					this.Invalidate();
				}
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				this.Invalidate();
			}
		}

		private Rectangle TrackBounds
		{
			// For a 200 x 60 bar this is (16, 36, 168, 8). The width never drops below 1, which
			// keeps the division in MoveTo away from zero.
			get { return new Rectangle(TrackMargin, this.Height - TrackMargin - TrackHeight, Math.Max(1, this.Width - 2 * TrackMargin), TrackHeight); }
		}

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The images fetched in the constructor are disposed together with the bar.
				this.imageFlag.Dispose();
				this.imageMarker.Dispose();
			}
			base.Dispose(disposing);
		}

		protected virtual void OnScroll(ScrollEventArgs e)
		{
			if (this.Scroll != null)
				this.Scroll(this, e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.tracking = true;
			this.MoveTo(e.X, ScrollEventType.ThumbTrack);
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.tracking)
				this.MoveTo(e.X, ScrollEventType.ThumbTrack);
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.tracking)
			{
				this.tracking = false;
				this.MoveTo(e.X, ScrollEventType.ThumbPosition);
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Left empty because OnPaint covers every pixel from its bitmap. Erasing first would show
		/// as a flash between the erase and the paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (Bitmap bitmap = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height)))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(this.BackColor);
					Rectangle track = this.TrackBounds;
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(76, 76, 76)))
					{
						graphics.FillRectangle(brush, track);
						brush.Color = PocketIq2Style.Highlight;
						// The filled part runs from the track's left edge to the marker's x, so at
						// Minimum it has zero width.
						graphics.FillRectangle(brush, new Rectangle(track.X, track.Y, this.XFromValue(this.value) - track.X, track.Height));
					}

					foreach (BookmarkItem bookmark in this.bookmarkItems)
					{
						int x = this.XFromValue(bookmark.Value);
						graphics.DrawImage(this.imageFlag, x, track.Y - this.imageFlag.Height);
					}

					int markerX = this.XFromValue(this.value);
					// The marker is centred on the value's x and hangs below the track, while the
					// flags stand above it.
					graphics.DrawImage(this.imageMarker, markerX - this.imageMarker.Width / 2, track.Bottom);

					// The text gets the strip above the flags, from the top of the control down to
					// the tops of the flags.
					Rectangle textBounds = new Rectangle(0, 0, this.Width, track.Y - this.imageFlag.Height);
					TextRenderer.DrawText(graphics, this.Text, this.Font, textBounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
				}
				e.Graphics.DrawImage(bitmap, 0, 0);
			}
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			this.Invalidate();
			base.OnResize(e);
		}

		private void MoveTo(int x, ScrollEventType type)
		{
			Rectangle track = this.TrackBounds;
			int range = this.maximum - this.minimum;
			int position = Math.Max(0, Math.Min(track.Width, x - track.X));
			int oldValue = this.value;
			// With 0..100 and a 168-pixel track, x = 100 gives position 84 and Value 50. The long
			// product avoids overflow for wide ranges, and an x outside the track clamps to the
			// track's ends.
			this.Value = this.minimum + (int)((long)range * position / track.Width);
			// oldValue is read before the change, and Scroll is raised even when the value stays
			// the same.
			this.OnScroll(new ScrollEventArgs(type, oldValue, this.value));
		}

		private int XFromValue(int value)
		{
			Rectangle track = this.TrackBounds;
			int range = this.maximum - this.minimum;
			// An empty range puts every value at the track's left edge, which avoids a division by
			// zero.
			if (range <= 0)
				return track.X;
			int clamped = Math.Max(this.minimum, Math.Min(this.maximum, value));
			return track.X + (int)((long)(clamped - this.minimum) * track.Width / range);
		}

		#endregion

		/// <summary>
		/// The bookmarks of a bar: each one added is attached to the bar, and every change repaints
		/// it.
		/// </summary>
		private class BookmarkItemCollection : Collection<BookmarkItem>
		{
			private PocketPlaybackBar owner;

			public BookmarkItemCollection(PocketPlaybackBar owner)
			{
				this.owner = owner;
			}

			protected override void InsertItem(int index, BookmarkItem item)
			{
				item.PlaybackBar = this.owner;
				base.InsertItem(index, item);
				this.owner.Invalidate();
			}

			protected override void SetItem(int index, BookmarkItem item)
			{
				// The replaced bookmark is detached before the new one is attached.
				this[index].PlaybackBar = null;
				item.PlaybackBar = this.owner;
				base.SetItem(index, item);
				this.owner.Invalidate();
			}

			protected override void RemoveItem(int index)
			{
				this[index].PlaybackBar = null;
				base.RemoveItem(index);
				this.owner.Invalidate();
			}

			protected override void ClearItems()
			{
				foreach (BookmarkItem item in this)
					item.PlaybackBar = null;
				base.ClearItems();
				this.owner.Invalidate();
			}
		}
	}
}
