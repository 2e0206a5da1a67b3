/*
 * Holds the fields of one fault entry in a touch list and tells the base item when they change.
 * Each setter stores the new value and calls UpdateItem only when it differs from the old one, so
 * assigning an equal value triggers no refresh. Expanded instead asks the owning list to recompute
 * this item's size. Sub-items are built lazily on first read.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.TouchControls;
using System.Drawing;

namespace Dorvodor.PocketIQ.Controls
{
	public class PocketFaultListItem : TouchListItem
	{
		private string buttonText;
		private string description;
		private string flashCode;
		private string fmi;
		private string fmiDescription;
		private string id;
		private string idType;
		private string occurrences;
		private bool expanded;
		private bool showButton;
		private TouchListSubItemCollection subItems;

		#region Constructor

        /// <summary>
        /// Only this constructor applies the default list font and the 80-pixel height; the text
        /// constructor leaves both as the base class sets them.
        /// </summary>
        public PocketFaultListItem()
        {
            this.Font = PocketIq2Style.DefaultListItemFont;
            this.ItemHeight = 80;
        }

		public PocketFaultListItem(string text) : base(text)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the same lazily built collection as SubItems, so reading it through the base
		/// type also guarantees at least one sub-item.
		/// </summary>
		public override IList<ITouchListSubItem> BaseSubItems
		{
			get { return this.SubItems; }
		}

		public string ButtonText
		{
			get
			{
				return this.buttonText;
			}
			set
			{
				if (this.buttonText != value)
				{
					this.buttonText = value;
					this.UpdateItem();
				}
			}
		}

		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				if (this.description != value)
				{
					this.description = value;
					this.UpdateItem();
				}
			}
		}

		public string FlashCode
		{
			get
			{
				return this.flashCode;
			}
			set
			{
				if (this.flashCode != value)
				{
					this.flashCode = value;
					this.UpdateItem();
				}
			}
		}

		public string Fmi
		{
			get
			{
				return this.fmi;
			}
			set
			{
				if (this.fmi != value)
				{
					this.fmi = value;
					this.UpdateItem();
				}
			}
		}

		public string FmiDescription
		{
			get
			{
				return this.fmiDescription;
			}
			set
			{
				if (this.fmiDescription != value)
				{
					this.fmiDescription = value;
					this.UpdateItem();
				}
			}
		}

		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.UpdateItem();
				}
			}
		}

		public string IdType
		{
			get
			{
				return this.idType;
			}
			set
			{
				if (this.idType != value)
				{
					this.idType = value;
					this.UpdateItem();
				}
			}
		}

		public bool Expanded
		{
			get { return this.expanded; }
			set 
			{ 
				// Expanding changes the row height, so the list is asked to re-measure this index;
				// with no owning list only the flag changes.
				if (this.expanded != value)
				{
					this.expanded = value;
					if (this.TouchList != null)
						this.TouchList.UpdateItemSize(this.Index);
				}
				
			}
		}

		public string Occurrences
		{
			get
			{
				return this.occurrences;
			}
			set
			{
				if (this.occurrences != value)
				{
					this.occurrences = value;
					this.UpdateItem();
				}
			}
		}

		public PocketFaultList PocketFaultList
		{
			// Yields null when the item is in no list or in a list of another type, because the
			// cast uses as.
			get { return this.TouchList as PocketFaultList; }
			internal set { this.TouchList = value; }
		}

		public bool ShowButton
		{
			get
			{
				return this.showButton;
			}
			set
			{
				if (this.showButton != value)
				{
					this.showButton = value;
					this.UpdateItem();
				}
			}
		}

		public TouchListSubItemCollection SubItems
		{
			get 
			{
				if (this.subItems == null)
					this.subItems = new TouchListSubItemCollection(this);

				// The collection is never handed out empty: on first read, or after it has been
				// cleared, a sub-item with empty text is added.
				if (this.subItems.Count == 0)
					this.subItems.Add(new TouchListSubItem(this,  string.Empty));

				return this.subItems; 
			}
            
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return this.Text;
		}

		#endregion
	}
}
