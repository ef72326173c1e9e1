/*
 * Wraps an ObservableCollection<T> as a typed store that refuses null items and replaces items by
 * predicate. It passes every collection change on with itself as the sender, so listeners on the
 * store hear about adds, replacements and clears.
 */
namespace Selnevel.IJ.Setup.Core.Storage
{
    using Selnevel.IJ.Setup.Core.IStorages;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    /// <summary>
    /// ストレージ
    /// </summary>
    internal class Storage<T> : IStorage<T>, INotifyCollectionChanged where T : class
    {
        private readonly ObservableCollection<T> storage = new ObservableCollection<T>();
        private readonly object syncObject = new object();

        public Storage()
        {
            storage.CollectionChanged += OnCollectionChanged;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Add
        /// </summary>
        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Handlers of CollectionChanged run synchronously inside this lock, on the calling
            // thread.
            lock (this.syncObject)
            {
                this.storage.Add(item);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        public bool Update(Func<T, bool> match, T updateItem)
        {
            if (updateItem == null)
            {
                throw new ArgumentNullException(nameof(updateItem));
            }

            lock (this.syncObject)
            {
                // Only the first item that matches the predicate is replaced; a null predicate
                // makes FirstOrDefault throw ArgumentNullException.
                T item = storage.FirstOrDefault(match);
                if (item == null)
                {
                    return false;
                }

                int index = storage.IndexOf(item);
                // Assigning by index raises one Replace change rather than a Remove and an Add.
                // Example: items are [A, B] and match picks B, so index is 1 and B becomes
                // updateItem.
                storage[index] = updateItem;
                return true;
            }
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count()
        {
            return this.storage.Count;
        }

        /// <summary>
        /// List
        /// </summary>
        public ReadOnlyCollection<T> ListAllAsReadOnly()
        {
            // The wrapper is a view over the live collection, not a copy, so later adds and
            // updates show through it.
            return new ReadOnlyCollection<T>(this.storage);
        }

        /// <summary>
        /// Remove
        /// </summary>
        public void RemoveAll()
        {
            lock (this.syncObject)
            {
                this.storage.Clear();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CollectionChanged?.Invoke(this, e);
        }
    }
}
