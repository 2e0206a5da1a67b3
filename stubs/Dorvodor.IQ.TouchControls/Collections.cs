// Stand-in for the maker's Dorvodor.IQ.TouchControls collections: the item store of a TouchList
// (TouchListItemCollection), the cells of a row (TouchListSubItemCollection) and the columns
// (TouchListColumnHeaderCollection). Changes are reported to the owning list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dorvodor.IQ.TouchControls
{
    public class TouchListItemCollection : IList<TouchListItem>
    {
        private readonly TouchList owner;
        private readonly ArrayList innerList = new ArrayList();

        public TouchListItemCollection(TouchList owner)
        {
            this.owner = owner;
            if (owner != null)
            {
                owner.ItemStore = this;
            }
        }

        public int Count
        {
            get { return this.innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        protected ArrayList InnerList
        {
            get { return this.innerList; }
        }

        public TouchListItem this[int index]
        {
            get
            {
                return (TouchListItem)this.innerList[index];
            }
            set
            {
                TouchListItem old = (TouchListItem)this.innerList[index];
                old.TouchList = null;
                value.TouchList = this.owner;
                this.innerList[index] = value;
                this.Changed();
            }
        }

        public void Add(TouchListItem item)
        {
            this.Insert(this.innerList.Count, item);
        }

        public void Insert(int index, TouchListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            item.TouchList = this.owner;
            this.innerList.Insert(index, item);
            if (this.owner != null)
            {
                this.owner.ItemInserted(index);
            }
        }

        public bool Remove(TouchListItem item)
        {
            int index = this.innerList.IndexOf(item);
            if (index < 0)
            {
                return false;
            }

            this.RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            TouchListItem item = (TouchListItem)this.innerList[index];
            this.innerList.RemoveAt(index);
            item.TouchList = null;
            if (this.owner != null)
            {
                this.owner.ItemRemoved(index, item);
            }
        }

        public void Clear()
        {
            foreach (TouchListItem item in this.innerList)
            {
                item.TouchList = null;
            }

            int count = this.innerList.Count;
            this.innerList.Clear();
            if (this.owner != null)
            {
                this.owner.ItemsCleared(count);
            }
        }

        public bool Contains(TouchListItem item)
        {
            return this.innerList.Contains(item);
        }

        public int IndexOf(TouchListItem item)
        {
            return this.innerList.IndexOf(item);
        }

        public void CopyTo(TouchListItem[] array, int arrayIndex)
        {
            this.innerList.CopyTo(array, arrayIndex);
        }

        public IEnumerator<TouchListItem> GetEnumerator()
        {
            // A copy, so the loop body may change the collection.
            return new List<TouchListItem>(this.innerList.Cast<TouchListItem>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void Changed()
        {
            if (this.owner != null)
            {
                this.owner.ItemsChanged();
            }
        }
    }

    public class TouchListSubItemCollection : IList<ITouchListSubItem>
    {
        protected List<ITouchListSubItem> list = new List<ITouchListSubItem>();

        private readonly TouchListItem owner;

        public TouchListSubItemCollection(TouchListItem owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public ITouchListSubItem this[int index]
        {
            get
            {
                return this.list[index];
            }
            set
            {
                this.Attach(value);
                this.list[index] = value;
                this.Changed(index);
            }
        }

        public void Add(ITouchListSubItem item)
        {
            this.Attach(item);
            this.list.Add(item);
            this.Changed(this.list.Count - 1);
        }

        public void Insert(int index, ITouchListSubItem item)
        {
            this.Attach(item);
            this.list.Insert(index, item);
            this.Changed(index);
        }

        public bool Remove(ITouchListSubItem item)
        {
            bool removed = this.list.Remove(item);
            if (removed)
            {
                this.Changed(-1);
            }

            return removed;
        }

        public void RemoveAt(int index)
        {
            this.list.RemoveAt(index);
            this.Changed(-1);
        }

        public void Clear()
        {
            this.list.Clear();
            this.Changed(-1);
        }

        public bool Contains(ITouchListSubItem item)
        {
            return this.list.Contains(item);
        }

        public int IndexOf(ITouchListSubItem item)
        {
            return this.list.IndexOf(item);
        }

        public void CopyTo(ITouchListSubItem[] array, int arrayIndex)
        {
            this.list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<ITouchListSubItem> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        private void Attach(ITouchListSubItem item)
        {
            // A cell added to a row belongs to that row.
            TouchListSubItem subItem = item as TouchListSubItem;
            if (subItem != null && this.owner != null)
            {
                subItem.TouchListItem = this.owner;
            }
        }

        private void Changed(int index)
        {
            if (this.owner != null)
            {
                this.owner.UpdateSubItems(index);
            }
        }
    }

    public class TouchListColumnHeaderCollection : Collection<TouchListColumnHeader>
    {
        private readonly TouchList owner;

        public TouchListColumnHeaderCollection(TouchList owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TouchListColumnHeader item)
        {
            item.TouchList = this.owner;
            base.InsertItem(index, item);
            this.Changed();
        }

        protected override void SetItem(int index, TouchListColumnHeader item)
        {
            this[index].TouchList = null;
            item.TouchList = this.owner;
            base.SetItem(index, item);
            this.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TouchList = null;
            base.RemoveItem(index);
            this.Changed();
        }

        protected override void ClearItems()
        {
            foreach (TouchListColumnHeader item in this)
            {
                item.TouchList = null;
            }

            base.ClearItems();
            this.Changed();
        }

        private void Changed()
        {
            if (this.owner != null)
            {
                this.owner.ItemsChanged();
            }
        }
    }
}
