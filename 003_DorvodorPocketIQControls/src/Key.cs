using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// One key of the on-screen keyboard: its texts and characters for the default, shift and alt
	/// levels, whether each level is a dead key, its bounds, its virtual key code, and the view it
	/// switches to ("None" hides the keyboard). Dead keys map a following character to a composed
	/// one through the ModifiedKeys tables.
	/// </summary>
	public class Key
	{
		private string text;
		private string shiftText = string.Empty;
		private string altText = string.Empty;
		private char character;
		private Rectangle bounds;
		private byte keyCode;
		private KeyState state;
		private Dictionary<char, char> modifiedKeys = new Dictionary<char, char>();
		private Dictionary<char, char> shiftModifiedKeys = new Dictionary<char, char>();
		private Dictionary<char, char> altModifiedKeys = new Dictionary<char, char>();

		public Key(string text, char character, Rectangle bounds, byte keyCode)
		{
			this.text = text ?? string.Empty;
			this.character = character;
			this.bounds = bounds;
			this.keyCode = keyCode;
		}

		#region Properties

		public string Text
		{
			get { return this.text; }
			set { this.text = value ?? string.Empty; }
		}

		/// <summary>
		/// Never null: the keyboard compares it with String.Empty.
		/// </summary>
		public string ShiftText
		{
			get { return this.shiftText; }
			set { this.shiftText = value ?? string.Empty; }
		}

		public string AltText
		{
			get { return this.altText; }
			set { this.altText = value ?? string.Empty; }
		}

		public char Character
		{
			get { return this.character; }
			set { this.character = value; }
		}

		public char ShiftCharacter { get; set; }

		public char AltCharacter { get; set; }

		public bool IsDead { get; set; }

		public bool ShiftIsDead { get; set; }

		public bool AltIsDead { get; set; }

		public bool Repeat { get; set; }

		public string View { get; set; }

		public Rectangle Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		public byte KeyCode
		{
			get { return this.keyCode; }
		}

		/// <summary>
		/// A change repaints the key on its keyboard.
		/// </summary>
		public KeyState State
		{
			get { return this.state; }
			set
			{
				if (this.state != value)
				{
					this.state = value;
					if (this.Keyboard != null)
						this.Keyboard.Invalidate(this.bounds);
				}
			}
		}

		public Dictionary<char, char> ModifiedKeys
		{
			get { return this.modifiedKeys; }
		}

		public Dictionary<char, char> ShiftModifiedKeys
		{
			get { return this.shiftModifiedKeys; }
		}

		public Dictionary<char, char> AltModifiedKeys
		{
			get { return this.altModifiedKeys; }
		}

		internal PocketKeyboardForm Keyboard { get; set; }

		#endregion

		public override string ToString()
		{
			return "Key: {" + this.text + "}";
		}
	}
}
