/*
 * Row model for a datapoint list: besides the text kept by the base item, it holds a value, an id,
 * the look of an optional button, and lock and star flags. The item keeps state only and draws
 * nothing itself. After a property changes, the base's UpdateItem passes the change on. Sub-items
 * are created on first request, so an item whose sub-items are never read allocates no collection.
 */
using System.Collections.Generic;
using System.Drawing;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// A row of a <see cref="PocketDatapointList"/>: the datapoint's name (Text), its value and id,
	/// and optionally a button, a lock or a star. Each setter repaints the item only when the value
	/// changes. By default a star is shown, and a button sits at the right.
	/// </summary>
	public class PocketDatapointListItem : TouchListItem
	{
		private string value;
		private string id;
		private string buttonText;
		private Color buttonColor = PocketIq2Style.Highlight;
		private Font buttonFont = PocketIq2Style.ButtonFont;
		/// <summary>
		/// Button width used until ButtonWidth is set. The setter accepts any int, including zero
		/// and negative values.
		/// </summary>
		private int buttonWidth = 150;
		private bool buttonRightAligned = true;
		private bool showButton;
		private bool showLock;
		private bool locked;
		private bool unlockable;
		private bool showStar = true;
		private bool starred;
		private TouchListSubItemCollection subItems;

		public PocketDatapointListItem()
		{
			// Set in both constructors, so an item made with or without text starts with the same
			// font.
			this.Font = PocketIq2Style.DefaultListItemFont;
		}

		public PocketDatapointListItem(string text) : base(text)
		{
			this.Font = PocketIq2Style.DefaultListItemFont;
		}

		public override IList<ITouchListSubItem> BaseSubItems
		{
			get
			{
				// The collection is bound to this item when it is created, and the same instance
				// is returned on every later read.
				if (this.subItems == null)
					this.subItems = new TouchListSubItemCollection(this);
				return this.subItems;
			}
		}

		public string Value
		{
			get { return this.value; }
			set
			{
				// String inequality compares contents, so assigning equal text, or null over null,
				// causes no UpdateItem call.
				if (this.value != value)
				{
					this.value = value;
					this.UpdateItem();
				}
			}
		}

		public string Id
		{
			get { return this.id; }
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.UpdateItem();
				}
			}
		}

		public string ButtonText
		{
			get { return this.buttonText; }
			set
			{
				if (this.buttonText != value)
				{
					this.buttonText = value;
					this.UpdateItem();
				}
			}
		}

		public Color ButtonColor
		{
			get { return this.buttonColor; }
			set
			{
				// Color.Equals also compares the colour's name. Color.Red and Color.FromArgb(255,
				// 0, 0) therefore differ here and still trigger an update.
				if (!this.buttonColor.Equals(value))
				{
					this.buttonColor = value;
					this.UpdateItem();
				}
			}
		}

		public Font ButtonFont
		{
			get { return this.buttonFont; }
			set
			{
				// Font has no value equality operator, so this compares references: a new Font
				// with the same family and size still triggers an update.
				if (this.buttonFont != value)
				{
					this.buttonFont = value;
					this.UpdateItem();
				}
			}
		}

		public int ButtonWidth
		{
			get { return this.buttonWidth; }
			set
			{
				if (this.buttonWidth != value)
				{
					this.buttonWidth = value;
					this.UpdateItem();
				}
			}
		}

		public bool ButtonRightAligned
		{
			get { return this.buttonRightAligned; }
			set
			{
				if (this.buttonRightAligned != value)
				{
					this.buttonRightAligned = value;
					this.UpdateItem();
				}
			}
		}

		public bool ShowButton
		{
			get { return this.showButton; }
			set
			{
				if (this.showButton != value)
				{
					this.showButton = value;
					this.UpdateItem();
				}
			}
		}

		public bool ShowLock
		{
			get { return this.showLock; }
			set
			{
				if (this.showLock != value)
				{
					this.showLock = value;
					this.UpdateItem();
				}
			}
		}

		public bool Locked
		{
			get { return this.locked; }
			set
			{
				// Locked is stored apart from ShowLock and Unlockable; no setter here changes one
				// of these flags from another.
				if (this.locked != value)
				{
					this.locked = value;
					this.UpdateItem();
				}
			}
		}

		public bool Unlockable
		{
			get { return this.unlockable; }
			set
			{
				if (this.unlockable != value)
				{
					this.unlockable = value;
					this.UpdateItem();
				}
			}
		}

		public bool ShowStar
		{
			get { return this.showStar; }
			set
			{
				if (this.showStar != value)
				{
					this.showStar = value;
					this.UpdateItem();
				}
			}
		}

		public bool Starred
		{
			get { return this.starred; }
			set
			{
				if (this.starred != value)
				{
					this.starred = value;
					this.UpdateItem();
				}
			}
		}
	}
}
