/*
 * Turns vertical mouse drags into scroll distances and keeps scrolling with decaying speed after
 * release. A host forwards press, move and release to OnMouseDown, OnMouseMove and OnMouseUp in
 * that order. Each move raises Scroll with the change in Y since the previous move. A fast release
 * starts a 10 ms timer that raises Scroll until the speed crosses zero, then ScrollEnded is
 * raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	public class ScrollEngine
	{
		private const int VerticalMouseMoveBuffer = 8;

		private bool mouseMoved;
		private bool running;
		private float scrollPixelsPerSecond;
		private int mouseMovedDistance;
		private int scrollTicks;

		private Point mouseDownPoint;
		private Point mouseMovePoint;
		private Point scrollPoint;

		private ScrollDirection scrollDirection;
		private Timer scrollTimer;

		public ScrollEngine()
		{
			scrollDirection = ScrollDirection.None;
			scrollTimer = new Timer();
			scrollTimer.Interval = 10;
			scrollTimer.Tick += scrollTimer_Tick;
		}

		public event ScrollEngineEventHandler Scroll;

		public event EventHandler ScrollEnded;

		public event EventHandler ScrollStarted;

		public Point MouseDownPoint
		{
			get
			{
				return mouseDownPoint;
			}
		}

		public bool MouseMoved
		{
			get
			{
				return mouseMoved;
			}
		}

		public bool Running
		{
			get
			{
				return running;
			}
		}

		public bool Scrolling
		{
			get
			{
				return scrollTimer.Enabled;
			}
		}

		public void OnMouseDown(MouseEventArgs e)
		{
			running = true;
			mouseDownPoint = new Point(e.X, e.Y);
			// A new press stops any glide without raising ScrollEnded.
			scrollTimer.Enabled = false;
		}

		public void OnMouseMove(MouseEventArgs e)
		{
			// Moves count only after a press; a press at exactly (0,0) equals Point.Empty and is
			// treated as no press.
			if (!mouseDownPoint.IsEmpty)
			{
				if (mouseMovePoint.IsEmpty)
				{
					mouseMovedDistance = e.Y - mouseDownPoint.Y;
				}
				else
				{
					mouseMovedDistance = e.Y - mouseMovePoint.Y;
				}

				ScrollDirection tempScrollDirection = ScrollDirection.None;
				// A negative distance (pointer moving up) maps to Down. A change of direction
				// resets the time and point used for the release speed, so only the last stretch
				// in one direction counts.
				if (mouseMovedDistance < 0)
				{
					tempScrollDirection = ScrollDirection.Down;
				}
				else if (mouseMovedDistance > 0)
				{
					tempScrollDirection = ScrollDirection.Up;
				}
				if (tempScrollDirection != scrollDirection)
				{
					scrollDirection = tempScrollDirection;
					scrollTicks = Environment.TickCount;
					scrollPoint = new Point(e.X, e.Y);
				}

				// MouseMoved is measured from the press point, not the last move, and turns true
				// once the total drift exceeds 8 px.
				if (Math.Abs(e.Y - mouseDownPoint.Y) > VerticalMouseMoveBuffer)
				{
					mouseMoved = true;
				}

				if (mouseMovePoint.IsEmpty)
				{
					OnScrollStarted(EventArgs.Empty);
				}
				mouseMovePoint = new Point(e.X, e.Y);

				OnScroll(new ScrollEngineEventArgs(mouseMovedDistance));
			}
		}

		public void OnMouseUp(MouseEventArgs e)
		{
			if (!mouseMovePoint.IsEmpty)
			{
				int timeDiff = Environment.TickCount - scrollTicks;
				int distDiff = e.Y - scrollPoint.Y;
				int idleTime = Environment.TickCount - scrollTicks;
				// Speed in pixels per second over the last same-direction stretch; moving 150 px
				// up in 100 ms gives -1500.
				scrollPixelsPerSecond = timeDiff > 0 ? distDiff / ((float)timeDiff / 1000) : 0;
				// Gliding starts only above 1 px/s and within one second of the last direction
				// change; otherwise scrolling ends immediately.
				if (Math.Abs(scrollPixelsPerSecond) > 1f && idleTime < 1000)
				{
					scrollTimer.Enabled = true;
				}
				else
				{
					scrollTimer.Enabled = false;
					OnScrollEnded(EventArgs.Empty);
				}
			}
			mouseMoved = false;
			mouseDownPoint = Point.Empty;
			mouseMovePoint = Point.Empty;
			running = false;
			scrollDirection = ScrollDirection.None;
		}

		protected virtual void OnScroll(ScrollEngineEventArgs e)
		{
			if (Scroll != null)
			{
				Scroll(this, e);
			}
		}

		protected virtual void OnScrollEnded(EventArgs e)
		{
			if (ScrollEnded != null)
			{
				ScrollEnded(this, e);
			}
		}

		protected virtual void OnScrollStarted(EventArgs e)
		{
			if (ScrollStarted != null)
			{
				ScrollStarted(this, e);
			}
		}

		private void scrollTimer_Tick(object sender, EventArgs e)
		{
			// Each tick scrolls a truncated tenth of the speed, so -1500 px/s moves -150 px. The
			// speed then steps 20 toward zero and the timer stops once it crosses zero, which
			// takes 76 ticks for -1500.
			float pps = scrollPixelsPerSecond / 10;
			OnScroll(new ScrollEngineEventArgs((int)pps));
			if (scrollPixelsPerSecond < 0)
			{
				scrollPixelsPerSecond += 20;
				if (scrollPixelsPerSecond > 0)
				{
					scrollTimer.Enabled = false;
				}
			}
			else
			{
				scrollPixelsPerSecond -= 20;
				if (scrollPixelsPerSecond < 0)
				{
					scrollTimer.Enabled = false;
				}
			}
			if (!scrollTimer.Enabled)
			{
				OnScrollEnded(EventArgs.Empty);
			}
		}
	}

	public class ScrollEngineEventArgs : EventArgs
	{
		public ScrollEngineEventArgs(int distance)
		{
			Distance = distance;
		}

		public int Distance { get; private set; }
	}
}
