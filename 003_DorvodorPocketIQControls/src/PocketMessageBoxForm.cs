using System;
using System.Net;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// The message box with a plain-text body: the text is shown as it is, line breaks kept.
	/// </summary>
	public class PocketMessageBoxForm : PocketHtmlMessageBoxForm
	{
		public string Message
		{
			set
			{
				string text = WebUtility.HtmlEncode(value ?? string.Empty);
				this.Html = text.Replace("\r\n", "\n").Replace("\n", "<br>");
			}
		}
	}
}
