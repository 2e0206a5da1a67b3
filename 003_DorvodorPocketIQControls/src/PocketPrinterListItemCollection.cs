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
    /// needs each stored item to be a PocketPrinterListItem.
    /// </summary>
    public class PocketPrinterListItemCollection : TouchListItemCollection, IList<PocketPrinterListItem>, ICollection<PocketPrinterListItem>, IEnumerable<PocketPrinterListItem>
    {
        #region Constructors

        public PocketPrinterListItemCollection(PocketPrinterList pocketPrinterList) : base(pocketPrinterList) { }

        #endregion

        #region PocketPrinterListItem Methods

        /// <summary>
        /// Adds a PocketPrinterListItem to the collection with the specified text.
        /// </summary>
        /// <param name="text">The text for the PocketPrinterListItem</param>
        /// <returns>The PocketPrinterListItem that was added to the collection.</returns>
        public PocketPrinterListItem Add(string text)
        {
            // Creates and adds the item and returns it, so callers can set more properties on it.
            PocketPrinterListItem item = new PocketPrinterListItem(text);
            this.Add(item);
            return item;
        }

        /// <summary>
        /// Get or set the item at the specified index.
        /// </summary>
        public new PocketPrinterListItem this[int index]
        {
            // The cast throws InvalidCastException if the slot holds another item type.
            get { return (PocketPrinterListItem)base[index]; }
            set { base[index] = value; }
        }
            
        /// <summary>
        /// Determins the index of a specific item in the PocketPrinterListItemCollection.
        /// </summary>
        /// <param name="item">The object to locate in the PocketPrinterListItemCollection.</param>
        /// <returns>The index of item if found in the PocketPrinterListItemCollection; otherwise, -1.</returns>
        public int IndexOf(PocketPrinterListItem item)
        {
            // Delegates to the base lookup, which returns -1 when the item is absent.
            return base.IndexOf(item);
        }

        /// <summary>
        /// Inserts a PocketPrinterListItem to the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which PocketPrinterListItem should be inserted.</param>
        /// <param name="item">The PocketPrinterListItem to insert into the PocketPrinterListItemCollection.</param>
        public new void Insert(int index, PocketPrinterListItem item)
        {
            base.Insert(index, item);
        }
        
        /// <summary>
        /// Removes the specified PocketPrinterListItem from the collection.
        /// </summary>
        /// <param name="item">The PocketPrinterListItem to remove from the PocketPrinterListItemCollection.</param>
        /// <returns>true if item is successfully removed; otherwise false.  
        /// This method also returns false if item was not found in the PocketPrinterListItemCollection.</returns>
        public new bool Remove(PocketPrinterListItem item)
        {
            return base.Remove(item);
        }

        #endregion

        #region ICollection<PocketPrinterListItem> Members

        /// <summary>
        /// Adds the specific item to the PocketPrinterListItemCollection.
        /// </summary>
        /// <param name="item">The item to add to the PocketPrinterListItem.</param>
        public new void Add(PocketPrinterListItem item)
        {
            // Declared with new, so calls made through a base-typed reference reach the base Add,
            // not this one.
            base.Add(item);
        }
            
        /// <summary>
        /// Determines whether the PocketPrinterListItemCollection cotnains the
        /// specified PocketPrinterListItem.
        /// </summary>
        /// <param name="item">
        /// The PocketPrinterListItem to locate in the PocketPrinterListItemCollection.
        /// </param>
        /// <returns>
        /// true if item is found in the PocketPrinterListItemCollection; otherwise, false.
        /// </returns>
        public new bool Contains(PocketPrinterListItem item)
        {
            return base.Contains(item);
        }
            
        /// <summary>
        /// Copies the PocketPrinterListItemCollection to an existing one-dimensional Array, starting at the specified
        /// index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from PocketPrinterListItemCollection.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(PocketPrinterListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        #endregion

        #region IEnumerable<PocketPrinterListItem> Members

        /// <summary>
        /// The items are copied into a new list first, so changing the collection during a foreach
        /// does not disturb the loop. Cast fails at this point, not later, if any item has another
        /// type.
        /// </summary>
        public new IEnumerator<PocketPrinterListItem> GetEnumerator()
        {
            List<PocketPrinterListItem> items = new 
                    List<PocketPrinterListItem>(
                        InnerList.Cast<PocketPrinterListItem>());
            return items.GetEnumerator();
        }
        #endregion
    }
}
