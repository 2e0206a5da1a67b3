using System;
using System.Collections.Generic;
using Dorvodor.IQ.TouchControls;
using System.Drawing;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// An item contained in a <see cref="PocketList"/> control.
	/// </summary>
	public class PocketListItem : TouchListItem, ICloneable
	{
		private PocketListSubItemCollection subItems;
		private Color subColor;
		private Font subFont;
		private string subText;
		private bool showRightArrow;
		private bool showSelectionBox;
		private bool showSeparator;
		private bool showSubText;

		#region Constructor

		/// <summary>
		/// Creates a new instance of the PocketListItem control.
		/// </summary>
		public PocketListItem()
		{
			this.ItemHeight = 80;
			this.SubColor = DefaultSubColor;
			this.SubFont = PocketIq2Style.DefaultListItemSubFont;
		}

		/// <summary>
		/// Creates a new instance of the PocketListItem control.
		/// </summary>
		public PocketListItem(string text) : base(text)
		{
			this.ItemHeight = 80;
			this.SubColor = DefaultSubColor;
			this.SubFont = PocketIq2Style.DefaultListItemSubFont;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="AlphaImageList"/> which this item resides in
		/// </summary>
		public AlphaImageList AlphaImageList
		{
			// Null when the item is not in a PocketList.
			get
			{
				if (this.PocketList != null)
					return this.PocketList.AlphaImageList;
				return null;
			}
		}

		/// <summary>
		/// Retrieves the <see cref="SubItems"/> collection
		/// </summary>
		public override IList<ITouchListSubItem> BaseSubItems
		{
			get { return this.SubItems; }
		}

		/// <summary>
		/// Gets a reference to the PocketList this item belongs to
		/// </summary>
		public PocketList PocketList
		{
			get { return this.TouchList as PocketList; }
			internal set { this.TouchList = value; }
		}

		/// <summary>
		/// Indicates if the right arrow should be shown.
		/// </summary>
		public bool ShowRightArrow
		{
			get
			{
				return this.showRightArrow;
			}
			set
			{
				if (this.showRightArrow != value)
				{
					this.showRightArrow = value;
					this.UpdateItem();
				}
			}
		}

		/// <summary>
		/// Indicates if the selection box should be shown.
		/// </summary>
		public bool ShowSelectionBox
		{
			get
			{
				return this.showSelectionBox;
			}
			set
			{
				if (this.showSelectionBox != value)
				{
					this.showSelectionBox = value;
					this.UpdateItem();
				}
			}
		}

		/// <summary>
		/// Indicates if a separator should appear below the list item.
		/// </summary>
		public bool ShowSeparator
		{
			get
			{
				return this.showSeparator;
			}
			set
			{
				if (this.showSeparator != value)
				{
					this.showSeparator = value;
					this.UpdateItem();
				}
			}
		}

		/// <summary>
		/// Indicates if the sub text should be shown.
		/// </summary>
		public bool ShowSubText
		{
			get
			{
				return this.showSubText;
			}
			set
			{
				if (this.showSubText != value)
				{
					this.showSubText = value;
					this.UpdateItem();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color used for rendering the sub text.
		/// </summary>
		public Color SubColor
		{
			get
			{
				return this.subColor;
			}
			set 
			{ 
				// Unlike the other properties, SubColor and SubFont repaint on every set, even
				// when the value is unchanged.
				this.subColor = value;
				this.UpdateItem();
			}
		}

		/// <summary>
		/// Gets or sets the font used for rendering the sub text.
		/// </summary>
		public Font SubFont
		{
			get
			{
				return this.subFont;
			}
			set
			{
				this.subFont = value;
				this.UpdateItem();
			}
		}

		/// <summary>
		/// Retrieves a <see cref="PocketListSubItemCollection"/> containing all sub items related to this item.
		/// </summary>
		public PocketListSubItemCollection SubItems
		{
			get 
			{
				// Reading SubItems never yields an empty collection. A blank sub item is added on
				// read, so index 0 always exists.
				if (this.subItems == null)
					this.subItems = new PocketListSubItemCollection(this);

				if (this.subItems.Count == 0)
					this.subItems.Add(new PocketListSubItem(this, string.Empty));
				
				return this.subItems; 
			}
		}

		/// <summary>
		/// Gets or sets the sub text related to this item.
		/// </summary>
		public string SubText
		{
			get
			{
				return this.subText;
			}
			set
			{
				if (this.subText != value)
				{
					this.subText = value;
					this.UpdateItem();
				}
			}
		}

		internal Size SubTextSize { get; set; }

		internal Size TextSize { get; set; }

		#endregion

		#region Methods

        /// <summary>
        /// Returns a <see cref="String"/> representing this instance of the list item
        /// </summary>
        /// <returns>The <see cref="PocketListItem.Text"/> property of this item.</returns>
		public override string ToString()
		{
			return this.Text;
		}

		#endregion
		
		#region Serialization

		/// <summary>
		/// Read by the constructors.
		/// </summary>
		private static Color DefaultSubColor = Color.Black;

		/// <summary>
		/// The Windows Forms designer finds the Reset and ShouldSerialize methods by name, so they
		/// must keep these names even though they are private.
		/// </summary>
		private void ResetSubFont()
		{
			this.SubFont = PocketIq2Style.DefaultListItemSubFont;
		}

		/// <summary>
		/// The designer writes SubFont only when it differs from the style default.
		/// </summary>
		private bool ShouldSerializeSubFont()
		{
			return !this.SubFont.Equals(PocketIq2Style.DefaultListItemSubFont);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Create a new instnace of the PocketListItem with all the same properties as this one.
        /// <para/>
        /// The SubItems collection is NOT cloned.
		/// </summary>
        /// <returns>An exact copy of this instance of the The <see cref="PocketListItem"/> control.</returns>
		public object Clone()
		{
			// The parameterless constructor runs first, and each setter below then runs its own
			// update on the new item. SubItems, the owning list, and the measured sizes are not
			// copied. Font, SubFont and Tag refer to the same objects as the source item.
			return new PocketListItem()
				{
					BackColor = this.BackColor,
					Checked = this.Checked,
					Enabled = this.Enabled,
					Font = this.Font,
					ForeColor = this.ForeColor,
					ImageIndex = this.ImageIndex,
					ItemHeight = this.ItemHeight,
					ShowRightArrow = this.ShowRightArrow,
					ShowSelectionBox = this.ShowSelectionBox,
					ShowSeparator = this.ShowSeparator,
					ShowSubText = this.ShowSubText,
					SubColor = this.SubColor,
					SubFont = this.SubFont,
					SubText = this.SubText,
					Tag = this.Tag,
					Text = this.Text
				};
		}

		#endregion
	}
}
