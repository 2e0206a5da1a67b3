/*
 * A typed view over TouchListSubItemCollection that exposes PocketListSubItem overloads next to
 * the base ITouchListSubItem members. Most overloads forward straight to the base implementation.
 * The indexer getter, the non-generic enumerator and AddRange work on the inner list directly. The
 * collection keeps its own reference to the owning PocketListItem, which it uses to create new
 * sub-items and to attach added ones.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketListSubItemCollection : TouchListSubItemCollection,
        IList<ITouchListSubItem>,
        ICollection<ITouchListSubItem>,
        IEnumerable<ITouchListSubItem>,
        System.Collections.IEnumerable
    {
        public PocketListSubItemCollection(PocketListItem owner) :
            base(owner)
        {
            this.owner = owner;
        }

        public int IndexOf(PocketListSubItem item)
        {
            return base.IndexOf(item);
        }

        public void Insert(int index, PocketListSubItem item)
        {
            base.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            // The item is fetched by index and then removed by value through Remove, rather than
            // by index.
            PocketListSubItem item = (PocketListSubItem)base[index];
            this.Remove(item);
        }

        public new PocketListSubItem this[int index]
        {
            get
            {
                // The getter casts from the inner list, so an element that is not a
                // PocketListSubItem throws InvalidCastException. The setter goes through the base
                // indexer.
                return (PocketListSubItem)this.list[index];
            }

            set
            {
                base[index] = value;
            }            
        }

        public void Add(PocketListSubItem item)
        {
            base.Add(item);
        }

        public bool Contains(PocketListSubItem item)
        {
            return base.Contains(item);
        }

        public void CopyTo(PocketListSubItem[] array, int arrayIndex)
        {
            base.CopyTo(array, arrayIndex);
        }

        public bool Remove(PocketListSubItem item)
        {
            return base.Remove(item);
        }

        /// <summary>
        /// The non-generic enumerator walks the inner list directly.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)this.list.GetEnumerator();
        }

        /// <summary>
        /// Creates the sub-item already bound to this collection's owner, then adds it through the
        /// typed Add.
        /// </summary>
        public PocketListSubItem Add(string text)
        {
            PocketListSubItem subItem = new PocketListSubItem(this.owner, text);
            this.Add(subItem);
            return subItem;
        }

        public PocketListSubItem Add(string text, int imageIndex)
        {
            PocketListSubItem subItem = new PocketListSubItem(this.owner, text, imageIndex);
            this.Add(subItem);
            return subItem;
        }


        /// <summary>
        /// Throws on a null array but silently skips null elements. Each item is re-pointed at this
        /// owner and appended straight to the inner list, bypassing Add. UpdateSubItems(-1) then
        /// runs once after the loop, even for an empty array.
        /// </summary>
        public void AddRange(PocketListSubItem[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (var item in items)
            {
                if (item != null)
                {
                    item.PocketListItem = this.owner;
                    this.list.Add(item);
                }
            }

            this.owner.UpdateSubItems(-1);
        }

        private PocketListItem owner;
    }
}
