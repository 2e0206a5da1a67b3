/*
 * Radio button that paints itself. RadioButtonState turns Checked, Enabled and a pressed flag set
 * by the mouse into a state number. OnPaint picks one of three images from that state and has
 * PocketRadioButtonRenderer draw the image and the text into an off-screen bitmap, which is then
 * copied to the screen.
 */
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Forms.VisualStyles;
using Dorvodor.PocketIQ.Controls.Properties;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Radio button drawn with the radio button images through PocketRadioButtonRenderer. The font
	/// defaults to PocketIq2Style.DefaultFont.
	/// </summary>
	public class PocketRadioButton : RadioButtonEx
	{
		private Image imageRadioButton;
		private Image imageRadioButtonChecked;
		private Image imageRadioButtonCheckedDisabled;
		private bool pressed;

		public PocketRadioButton()
		{
			this.imageRadioButton = Resources.RadioButton;
			this.imageRadioButtonChecked = Resources.RadioButtonChecked;
			this.imageRadioButtonCheckedDisabled = Resources.RadioButtonCheckedDisabled;

			this.Font = PocketIq2Style.DefaultFont;
		}

		/// <summary>
		/// Glyph state from Checked, Enabled and whether the pointer is down.
		/// </summary>
		public RadioButtonState RadioButtonState
		{
			get
			{
				// Checked adds 4, giving 1, 3 (pressed) or 4 (disabled) when unchecked and 5, 7 or
				// 8 when checked; 2 and 6 never occur.
				int offset = this.Checked ? 4 : 0;
				if (!this.Enabled)
					return (RadioButtonState)(offset + 4);
				return (RadioButtonState)(offset + (this.pressed ? 3 : 1));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The three images loaded in the constructor are disposed with the button.
				this.imageRadioButton.Dispose();
				this.imageRadioButtonChecked.Dispose();
				this.imageRadioButtonCheckedDisabled.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.pressed = true;
			// Repaints so the pressed state is drawn while the pointer is held down.
			this.Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.pressed = false;
			this.Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Image image;
			// Every unchecked state, disabled or not, falls to the default and uses the plain
			// image.
			switch (this.RadioButtonState)
			{
				case RadioButtonState.CheckedNormal:
				case RadioButtonState.CheckedPressed:
					image = this.imageRadioButtonChecked;
					break;

				case RadioButtonState.CheckedDisabled:
					image = this.imageRadioButtonCheckedDisabled;
					break;

				default:
					image = this.imageRadioButton;
					break;
			}

			using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(this.BackColor);
					PocketRadioButtonRenderer.DrawRadioButton(
						graphics,
						this.ClientRectangle,
						this.Text,
						this.Font,
						TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak,
						image,
						this.Focused,
						this.RadioButtonState,
						this.ForeColor);
				}
				e.Graphics.DrawImage(bitmap, 0, 0);
			}
		}

		/// <summary>
		/// The designer finds ResetFont and ShouldSerializeFont by name. Together they keep the
		/// default font out of generated code and let Reset restore it.
		/// </summary>
		private void ResetFont()
		{
			this.Font = PocketIq2Style.DefaultFont;
		}

		private bool ShouldSerializeFont()
		{
			return !this.Font.Equals(PocketIq2Style.DefaultFont);
		}
	}
}
