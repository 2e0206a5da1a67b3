/*
 * An auto-scrolling white panel paints and resizes through a PocketContainer and scrolls its
 * content vertically while it is dragged. A left-button press stores the anchor point. Each mouse
 * move scrolls by the vertical distance from that anchor and then moves the anchor to the current
 * point. Releasing any button clears the anchor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketPanel : Panel
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The last drag point; Point.Empty means no drag is in progress.
		/// </summary>
		private Point mouseDownPoint;

		private PocketContainer pocketContainer;

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PocketPanel
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ResumeLayout(false);
		}

		#endregion

		#region Constructors and Destructors

		public PocketPanel()
		{
			pocketContainer = new PocketContainer(this);
			InitializeComponent();
			mouseDownPoint = Point.Empty;
		}

		#endregion

		#region Methods

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mouseDownPoint = new Point(e.X, e.Y);
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (mouseDownPoint != Point.Empty)
			{
				int yDistance = mouseDownPoint.Y - e.Y;

				// The AutoScrollPosition getter returns negative offsets and the setter takes
				// positive ones. For example, with the panel scrolled 50 down (Y = -50) and the
				// finger moving up 10 (yDistance = 10), newY = (-50 - 10) * -1 = 60. X is forced
				// to 0.
				int newY = (AutoScrollPosition.Y - yDistance) * -1;

				AutoScrollPosition = new Point(0, newY);
				// Moving the anchor makes each move scroll only by the distance since the previous
				// move.
				mouseDownPoint = new Point(e.X, e.Y);

				this.Refresh();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			mouseDownPoint = Point.Empty;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Painting is done only by pocketContainer; the background override below is empty, so
		/// nothing erases first.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (pocketContainer != null)
			{
				pocketContainer.OnPaint(e);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			if (pocketContainer != null)
			{
				pocketContainer.OnResize(e);
			}
			base.OnResize(e);
		}

		#endregion
	}
}
