using System.Drawing;
using System.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Label showing a value large in the middle, with its minimum at the bottom left and its
	/// maximum at the bottom right when they are set.
	/// </summary>
	public class PocketValueLabel : PocketLabel
	{
		private string minimumValue;
		private string maximumValue;

		public string MinimumValue
		{
			get { return this.minimumValue; }
			set
			{
				this.minimumValue = value;
				this.Invalidate();
			}
		}

		public string MaximumValue
		{
			get { return this.maximumValue; }
			set
			{
				this.maximumValue = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The value shown; the same as Text.
		/// </summary>
		public string Value
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			Rectangle bounds = this.ClientRectangle;
			TextRenderer.DrawText(e.Graphics, this.Text, PocketIq2Style.HeadingFont, bounds, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			if (!string.IsNullOrEmpty(this.minimumValue))
				TextRenderer.DrawText(e.Graphics, this.minimumValue, PocketIq2Style.CaptionFont, bounds, this.ForeColor, TextFormatFlags.Left | TextFormatFlags.Bottom | TextFormatFlags.SingleLine);
			if (!string.IsNullOrEmpty(this.maximumValue))
				TextRenderer.DrawText(e.Graphics, this.maximumValue, PocketIq2Style.CaptionFont, bounds, this.ForeColor, TextFormatFlags.Right | TextFormatFlags.Bottom | TextFormatFlags.SingleLine);
		}
	}
}
