using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.TouchControls;
using System.Linq;

namespace Dorvodor.PocketIQ.Controls
{
	/// <summary>
	/// Typed view over TouchListItemCollection. Items are held by the base collection, and the
	/// typed members cast on the way out.
	/// </summary>
	public class PocketDatapointListItemCollection : TouchListItemCollection, IList<PocketDatapointListItem>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PocketDatapointListItemCollection"/> class.
		/// </summary>
		/// <param name="pocketDatapointList">The pocket datapoint list.</param>
		public PocketDatapointListItemCollection(PocketDatapointList pocketDatapointList)
			: base(pocketDatapointList)
		{
		}

		/// <summary>
		/// Adds the specified text.
		/// </summary>
		/// <param name="text">The text.</param>
		public PocketDatapointListItem Add(string text)
		{
			// Creates an item from the text, adds it, and returns it so the caller can go on
			// setting it up.
			PocketDatapointListItem item = new PocketDatapointListItem(text);
			// Resolves to the typed Add overload, which passes the item to the base collection.
			this.Add(item);
			return item;
		}

		#region IList<PocketDatapointListItem> Members

		/// <summary>
		/// Gets or sets the <see cref="PocketDatapointListItem"/> at the specified index.
		/// </summary>
		public new PocketDatapointListItem this[int index]
		{
			get
			{
				// Throws InvalidCastException if the base list holds an item of another type.
				return (PocketDatapointListItem)base[index];
			}

			set
			{
				// Only PocketDatapointListItem values can be stored through this indexer, which
				// keeps the cast in the getter valid.
				base[index] = value;
			}
		}

		#endregion

		#region ICollection<PocketDatapointListItem> Members

		/// <summary>
		/// Determines whether [contains] [the specified item].
		/// </summary>
		/// <param name="item">The item.</param>
		public bool Contains(PocketDatapointListItem item)
		{
			return base.Contains(item);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public void CopyTo(PocketDatapointListItem[] array, int arrayIndex)
		{
			base.CopyTo(array, arrayIndex);
		}

		#endregion

		#region IEnumerable<PocketDatapointListItem> Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public new IEnumerator<PocketDatapointListItem> GetEnumerator()
					{
			// this is shit, but it works
			return new List<PocketDatapointListItem>(this.InnerList.Cast<PocketDatapointListItem>()).GetEnumerator();
					}

		#endregion

		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, PocketDatapointListItem item)
					{
			// Typed entry point for IList<PocketDatapointListItem>; ordering and bounds are
			// handled by the base collection.
			base.Insert(index, item);
					}

		/// <summary>
		/// Removes the specified pocket datapoint list item.
		/// </summary>
		/// <param name="pocketDatapointListItem">The pocket datapoint list item.</param>
		public new bool Remove(PocketDatapointListItem pocketDatapointListItem)
		{
			// just let the base collection handle it
			return base.Remove(pocketDatapointListItem);
					}

		/// <summary>
		/// Adds the specified pocket datapoint list item.
		/// </summary>
		/// <param name="pocketDatapointListItem">The pocket datapoint list item.</param>
		public void Add(PocketDatapointListItem pocketDatapointListItem)
					{
			// just let the base collection handle it
			base.Add(pocketDatapointListItem);
					}

		/// <summary>
		/// The collection enumerates as TouchListItem and as PocketDatapointListItem, so these two
		/// searches are typed here; the LINQ ones could not infer the item type.
		/// </summary>
		public PocketDatapointListItem FirstOrDefault(Func<PocketDatapointListItem, bool> predicate)
		{
			return Enumerable.FirstOrDefault<PocketDatapointListItem>(this, predicate);
		}

		public PocketDatapointListItem SingleOrDefault(Func<PocketDatapointListItem, bool> predicate)
		{
			return Enumerable.SingleOrDefault<PocketDatapointListItem>(this, predicate);
		}

		/// <summary>
		/// Indexes the of.
		/// </summary>
		/// <param name="pocketDatapointListItem">The pocket datapoint list item.</param>
		public int IndexOf(PocketDatapointListItem pocketDatapointListItem)
			{
			return base.IndexOf(pocketDatapointListItem);
			}
	}
}
