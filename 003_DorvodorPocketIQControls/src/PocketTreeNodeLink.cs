using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Tree node that stands for a link to another screen; drawn in the highlight colour unless a
	/// colour is set.
	/// </summary>
	public class PocketTreeNodeLink : PocketTreeNode
	{
		private Color linkColor = Color.Empty;

		public PocketTreeNodeLink()
		{
		}

		public PocketTreeNodeLink(string text) : base(text)
		{
		}

		public override Color ForeColor
		{
			get { return this.linkColor != Color.Empty ? this.linkColor : PocketIq2Style.Highlight; }
			set { this.linkColor = value; }
		}
	}
}
