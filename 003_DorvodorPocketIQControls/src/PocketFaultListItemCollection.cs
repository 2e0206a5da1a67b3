/*
 * Typed view over TouchListItemCollection for PocketFaultListItem objects, also exposing IList of
 * that type. Each member hides the base one with new and forwards to it, casting on the way out,
 * so calls made through a base-typed reference reach the untyped base members instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketFaultListItemCollection : TouchListItemCollection, IList<PocketFaultListItem>
    {
        public PocketFaultListItemCollection(PocketFaultList pocketFaultList) : base(pocketFaultList) { }

        public PocketFaultListItem Add(string text)
        {
            PocketFaultListItem item = new PocketFaultListItem(text);
            this.Add(item);
            return item;
        }

        public new PocketFaultListItem this[int index]
        {
            get { return (PocketFaultListItem)((TouchListItemCollection)this)[index]; }
            set { ((TouchListItemCollection)this)[index] = value; }
        }

        public new int IndexOf(PocketFaultListItem item)
        {
            return base.IndexOf(item);
        }

        public new void Insert(int index, PocketFaultListItem item)
        {
            base.Insert(index, item);
        }

        public new void Add(PocketFaultListItem item)
        {
            base.Add(item);
        }

        public new bool Contains(PocketFaultListItem item)
        {
            return base.Contains(item);
        }

        public new void CopyTo(PocketFaultListItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public new bool Remove(PocketFaultListItem item)
        {
            return base.Remove(item);
        }

        public new IEnumerator<PocketFaultListItem> GetEnumerator()
        {
            // Enumerates a copy of the inner list, so changing the collection during a loop does
            // not disturb it; the cast throws if the list holds an item of another type.
            List<PocketFaultListItem> returnList = new List<PocketFaultListItem>(base.InnerList.Cast<PocketFaultListItem>());
            return returnList.GetEnumerator();
        }
    }
}
