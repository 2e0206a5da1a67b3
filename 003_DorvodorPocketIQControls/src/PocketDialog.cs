using System;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Infrastructure.Constants;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Base of the modal dialogs; a PocketForm shown with ShowDialog, over the program's window in
	/// the same place every time, as on the device.
	/// </summary>
	public class PocketDialog : PocketForm
	{
		public PocketDialog()
		{
			StartPosition = FormStartPosition.Manual;
		}

		protected override void OnLoad(EventArgs e)
		{
			if (CommonWorkspaces.Body != null && CommonWorkspaces.Body.FindForm() != null)
				Location = CommonWorkspaces.Body.FindForm().Location;
			base.OnLoad(e);
		}
	}
}
