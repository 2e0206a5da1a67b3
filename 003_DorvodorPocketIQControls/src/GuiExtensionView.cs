/*
 * Stacks a header above an anchored content panel and passes the title through HeaderText to that
 * header.
 */
using System.Windows.Forms;

namespace Dorvodor.PocketIQ.Controls
{
	public partial class GuiExtensionView : PocketView
	{
		public GuiExtensionView()
		{
			InitializeComponent();
		}

		public string HeaderText
		{
			get { return pocketHeader1.Text; }
			set { pocketHeader1.Text = value; }
		}
	}
}
