using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Text label of the views. The font defaults to PocketIq2Style.DefaultFont, and the alignment
	/// is given as a ContentAlignmentEx (the same values as ContentAlignment).
	/// </summary>
	public class PocketLabel : Label
	{
		public PocketLabel()
		{
			this.Font = PocketIq2Style.DefaultFont;
		}

		public new ContentAlignmentEx TextAlign
		{
			get { return (ContentAlignmentEx)base.TextAlign; }
			set { base.TextAlign = (ContentAlignment)value; }
		}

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
