/*
 * Typed wrapper for PocketListItem objects over TouchListItemCollection, keeping its own
 * PocketList reference so AddRange can suspend the list's updates around a batch. The members hide
 * the base ones and forward to them, and the explicit TouchListItem casts pick the base overloads
 * rather than these.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketListItemCollection : TouchListItemCollection
    {
        private PocketList pocketList;

        public PocketListItemCollection(PocketList pocketList)
            : base(pocketList)
        {
            this.pocketList = pocketList;
        }

        public PocketListItem Add(string text)
        {
            PocketListItem item = new PocketListItem(text);
            Add(item);
            return item;
        }

        public void AddRange(PocketListItem[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Items go one at a time through the typed Add between BeginUpdate and EndUpdate,
            // keeping the order of the array.
            pocketList.BeginUpdate();
            foreach (PocketListItem item in items)
            {
                Add(item);
            }
            pocketList.EndUpdate();
        }
        
        public new PocketListItem this[int index]
        {
            get { return (PocketListItem)((TouchListItemCollection)this)[index]; }
            set { ((TouchListItemCollection)this)[index] = value; }
        }

        public new void Add(PocketListItem item)
        {
            base.Add((TouchListItem)item);
        }

        public bool Contains(PocketListItem item)
        {
            return base.Contains((TouchListItem)item);
        }

        public new int IndexOf(PocketListItem item)
        {
            return base.IndexOf(item);
        }

        public new void Insert(int index, PocketListItem item)
        {
            base.Insert(index, item);
        }

        public new bool Remove(PocketListItem item)
        {
            return base.Remove((TouchListItem)item);
        }

        public new void RemoveAt(int index)
        {
            // Removal by index is routed through Remove with the item at that index, so it follows
            // the same path as removing by item; an out-of-range index fails in the indexer.
            Remove(this[index]);
        }

        public new void CopyTo(PocketListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }
    }
}
