namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Modal message box with an HTML body, for the views.
	/// </summary>
	public class PocketHtmlMessageBox : PocketHtmlMessageBoxForm
	{
	}
}
