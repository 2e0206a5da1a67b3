/*
 * Carries the Graphics surface and the Key to draw to a key-drawing handler; both are set in the
 * constructor and exposed read-only.
 */
using System.Drawing;
using System;

namespace Dorvodor.PocketIQ.Controls
{
	public class DrawKeyEventArgs : EventArgs
	{
		private Graphics graphics;
		private Key key;

		public DrawKeyEventArgs(Graphics graphics, Key key)
		{
			this.graphics = graphics;
			this.key = key;
		}

		#region Properties

		public Graphics Graphics
		{
			get
			{
				return this.graphics;
			}
		}

		public Key Key
		{
			get
			{
				return this.key;
			}
		}

		#endregion
	}
}
