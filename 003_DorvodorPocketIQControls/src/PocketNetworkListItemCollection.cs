using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.WindowsCE.Forms;

using Dorvodor.IQ.Common;
using Dorvodor.PocketIQ.Common;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Typed view over TouchListItemCollection. Items are stored by the base, and every cast here
    /// needs each stored item to be a PocketNetworkListItem.
    /// </summary>
    public class PocketNetworkListItemCollection : TouchListItemCollection, IList<PocketNetworkListItem>, ICollection<PocketNetworkListItem>, IEnumerable<PocketNetworkListItem>
    {
        #region Constructors

        public PocketNetworkListItemCollection(PocketNetworkList pocketNetworkList) : base(pocketNetworkList) { }

        #endregion

        #region PocketNetworkListItem Methods

        /// <summary>
        /// Adds a PocketNetworkListItem to the collection with the specified text.
        /// </summary>
        /// <param name="text">The text for the PocketNetworkListItem</param>
        /// <returns>The PocketNetworkListItem that was added to the collection.</returns>
        public PocketNetworkListItem Add(string text)
        {
            // Creates and adds the item and returns it, so callers can set more properties on it.
            PocketNetworkListItem item = new PocketNetworkListItem(text);
            this.Add(item);
            return item;
        }

        /// <summary>
        /// Get or set the item at the specified index.
        /// </summary>
        public new PocketNetworkListItem this[int index]
        {
            // The cast throws InvalidCastException if the slot holds another item type.
            get { return (PocketNetworkListItem)base[index]; }
            set { base[index] = value; }
        }
            
        /// <summary>
        /// Determins the index of a specific item in the PocketNetworkListItemCollection.
        /// </summary>
        /// <param name="item">The object to locate in the PocketNetworkListItemCollection.</param>
        /// <returns>The index of item if found in the PocketNetworkListItemCollection; otherwise, -1.</returns>
        public int IndexOf(PocketNetworkListItem item)
        {
            // Delegates to the base lookup, which returns -1 when the item is absent.
            return base.IndexOf(item);
        }

        /// <summary>
        /// Inserts a PocketNetworkListItem to the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which PocketNetworkListItem should be inserted.</param>
        /// <param name="item">The PocketNetworkListItem to insert into the PocketNetworkListItemCollection.</param>
        public new void Insert(int index, PocketNetworkListItem item)
        {
            base.Insert(index, item);
        }
        
        /// <summary>
        /// Removes the specified PocketNetworkListItem from the collection.
        /// </summary>
        /// <param name="item">The PocketNetworkListItem to remove from the PocketNetworkListItemCollection.</param>
        /// <returns>true if item is successfully removed; otherwise false.  
        /// This method also returns false if item was not found in the PocketNetworkListItemCollection.</returns>
        public new bool Remove(PocketNetworkListItem item)
        {
            return base.Remove(item);
        }

        #endregion

        #region ICollection<PocketNetworkListItem> Members

        /// <summary>
        /// Adds the specific item to the PocketNetworkListItemCollection.
        /// </summary>
        /// <param name="item">The item to add to the PocketNetworkListItem.</param>
        public new void Add(PocketNetworkListItem item)
        {
            // Declared with new, so calls made through a base-typed reference reach the base Add,
            // not this one.
            base.Add(item);
        }
            
        /// <summary>
        /// Determines whether the PocketNetworkListItemCollection cotnains the
        /// specified PocketNetworkListItem.
        /// </summary>
        /// <param name="item">
        /// The PocketNetworkListItem to locate in the PocketNetworkListItemCollection.
        /// </param>
        /// <returns>
        /// true if item is found in the PocketNetworkListItemCollection; otherwise, false.
        /// </returns>
        public new bool Contains(PocketNetworkListItem item)
        {
            return base.Contains(item);
        }
            
        /// <summary>
        /// Copies the PocketNetworkListItemCollection to an existing one-dimensional Array, starting at the specified
        /// index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from PocketNetworkListItemCollection.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(PocketNetworkListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        #endregion

        #region IEnumerable<PocketNetworkListItem> Members

        /// <summary>
        /// The items are copied into a new list first, so changing the collection during a foreach
        /// does not disturb the loop. Cast fails at this point, not later, if any item has another
        /// type.
        /// </summary>
        public new IEnumerator<PocketNetworkListItem> GetEnumerator()
        {
            List<PocketNetworkListItem> items = new 
                    List<PocketNetworkListItem>(
                        InnerList.Cast<PocketNetworkListItem>());
            return items.GetEnumerator();
        }
        #endregion
    }
}
