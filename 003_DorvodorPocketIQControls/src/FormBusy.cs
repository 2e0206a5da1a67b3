/*
 * A borderless black window, owned by the form that holds the given control, shows a busy
 * animation centred just above its vertical middle and the message text word-wrapped below it.
 * Showing the window starts the animation and hiding it stops it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Busy window laid over the owner: a turning busy animation with the message (Text) below
	/// it. The animation runs while the window is visible.
	/// </summary>
	public class FormBusy : Form
	{
		private PocketBusyAnimation busyAnimation;

		public FormBusy(Control owner)
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;
			this.Font = PocketIq2Style.BusyBoxFont;
			this.Owner = owner == null ? null : owner.FindForm();

			this.busyAnimation = new PocketBusyAnimation();
			this.busyAnimation.Size = PocketIq2Style.BusyIndicatorSize;
			this.Controls.Add(this.busyAnimation);
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				// Repaints so that a changed message appears at once, because the text is drawn in
				// OnPaint and not by a child control.
				this.Invalidate();
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
				this.busyAnimation.StartAnimation();
			else
				this.busyAnimation.StopAnimation();
			base.OnVisibleChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			Size size = this.busyAnimation.Size;
			// The animation is centred horizontally with its bottom edge at the vertical middle.
			// For example, a 480x640 client area and a 100x100 animation place it at (190, 220).
			this.busyAnimation.Location = new Point((this.ClientSize.Width - size.Width) / 2, this.ClientSize.Height / 2 - size.Height);
			this.Invalidate();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The text starts 16 pixels below the middle, leaving a gap under the animation, and
			// can fill the rest of the lower half.
			Rectangle textBounds = new Rectangle(0, this.ClientSize.Height / 2 + 16, this.ClientSize.Width, this.ClientSize.Height / 2 - 16);
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textBounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);
			base.OnPaint(e);
		}
	}
}
