/*
 * Column header list for a PocketList that keeps each header's PocketList back-reference in step
 * with membership: adding, inserting or replacing sets it to the owner, and removing or clearing
 * sets it to null. Every change invalidates the owner so it redraws, and AddRange brackets its
 * adds with BeginUpdate and EndUpdate so the owner can hold off redrawing until the batch ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.PocketIQ.Controls
{
    public class PocketListColumnHeaderCollection : CollectionBase
    {
        private PocketList owner;

        public PocketListColumnHeaderCollection(PocketList owner)
        {
            this.owner = owner;
        }

        public PocketListColumnHeader Add(string text)
        {
            PocketListColumnHeader header = new PocketListColumnHeader(text);
            Add(header);
            return header;
        }

        public void AddRange(PocketListColumnHeader[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            owner.BeginUpdate();
            foreach (PocketListColumnHeader item in items)
            {
                Add(item);
            }
            owner.EndUpdate();
        }

        public int IndexOf(PocketListColumnHeader item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, PocketListColumnHeader item)
        {
            List.Insert(index, item);
            item.PocketList = owner;
            owner.Invalidate();
        }

        public PocketListColumnHeader this[int index]
        {
            get { return (PocketListColumnHeader)List[index]; }
            set
            {
                // Replacing a header detaches the old one before storing the new one, which is
                // then attached to the owner.
                PocketListColumnHeader item = (PocketListColumnHeader)List[index];
                item.PocketList = null;

                List[index] = value;
                value.PocketList = owner;
                owner.Invalidate();
            }
        }

        public void Add(PocketListColumnHeader item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            item.PocketList = owner;
            List.Add(item);
            owner.Invalidate();
        }

        public bool Contains(PocketListColumnHeader item)
        {
            return List.Contains(item);
        }

        public void CopyTo(PocketListColumnHeader[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public bool Remove(PocketListColumnHeader item)
        {
            // List.Remove throws ArgumentException when the header is absent, so this method
            // either returns true or throws.
            List.Remove(item);
            item.PocketList = null;
            owner.Invalidate();
            return true;
        }

        /// <summary>
        /// Runs after any removal through the base list, including RemoveAt, so headers removed by
        /// index are detached too.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ((PocketListColumnHeader)value).PocketList = null;
            owner.Invalidate();
        }

        protected override void OnClear()
        {
            // Detaches the headers before the base list empties, while they can still be
            // enumerated; OnClearComplete then triggers a single redraw.
            foreach (PocketListColumnHeader header in InnerList)
            {
                header.PocketList = null;
            }
        }

        protected override void OnClearComplete()
        {
            owner.Invalidate();
        }

        public IEnumerator<PocketListColumnHeader> GetEnumerator()
        {
            return List.Cast<PocketListColumnHeader>().GetEnumerator();
        }
    }
}
