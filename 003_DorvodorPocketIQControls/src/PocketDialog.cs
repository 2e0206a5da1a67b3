namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Base of the modal dialogs; a PocketForm shown with ShowDialog.
	/// </summary>
	public class PocketDialog : PocketForm
	{
	}
}
