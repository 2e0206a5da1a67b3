namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Label showing the name of the active session above a session's list.
	/// </summary>
	public class PocketSessionLabel : PocketLabel
	{
	}
}
