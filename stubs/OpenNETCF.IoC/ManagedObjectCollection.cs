// Stand-in for the OpenNETCF.IoC string-keyed item collections (Items, SmartParts).
using System;
using System.Collections.Generic;

namespace OpenNETCF.IoC
{
    public class ManagedObjectCollection<TItem> where TItem : class
    {
        private readonly Dictionary<string, TItem> items = new Dictionary<string, TItem>();
        private readonly object sync = new object();

        /// <summary>
        /// Injects the item's [ServiceDependency] properties and stores it under the id
        /// (replacing what was there).
        /// </summary>
        public void Add(TItem item, string id)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            ObjectFactory.Inject(item);
            lock (sync)
            {
                items[id] = item;
            }
        }

        /// <summary>
        /// Creates T (with injection), stores it under the id and returns it.
        /// </summary>
        public T AddNew<T>(string id) where T : TItem
        {
            T item = (T)ObjectFactory.Create(typeof(T));
            lock (sync)
            {
                items[id] = item;
            }
            return item;
        }

        /// <summary>
        /// The item stored under the id, or null.
        /// </summary>
        public TItem Get(string id)
        {
            lock (sync)
            {
                TItem item;
                items.TryGetValue(id, out item);
                return item;
            }
        }

        /// <summary>
        /// The item stored under the id when it is a T, otherwise null.
        /// </summary>
        public T Get<T>(string id)
        {
            object item = Get(id);
            return item is T ? (T)item : default(T);
        }

        /// <summary>
        /// The item stored under the id, created (with injection) and stored on the first call.
        /// </summary>
        public T GetOrCreate<T>(string id) where T : TItem
        {
            lock (sync)
            {
                TItem item;
                if (items.TryGetValue(id, out item) && item is T)
                {
                    return (T)item;
                }
            }
            return AddNew<T>(id);
        }

        public bool Contains(string id)
        {
            lock (sync)
            {
                return items.ContainsKey(id);
            }
        }

        public void Remove(string id)
        {
            lock (sync)
            {
                items.Remove(id);
            }
        }

        public int Count
        {
            get
            {
                lock (sync)
                {
                    return items.Count;
                }
            }
        }
    }
}
