/*
 * Keeps one process-wide list of screen activities in a static collection. Every instance is only
 * a view onto that list, and its CollectionChanged event forwards subscriptions to it, so all
 * instances share the same subscribers. Writes go through Add under a lock, while lookups copy the
 * list under the same lock. The Last... properties chain through ?. and
 * LastOrDefault, so an empty history, or a last activity without processes, commands or states,
 * yields null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// The static class for save history of the application execution
    /// </summary>
    public class ActivityHistory : INotifyCollectionChanged
    {
        /// <summary>
        /// To lock the history when it's writing
        /// </summary>
        private static readonly object SyncObject = new object();

        /// <summary>
        /// A list of ViewActivity
        /// </summary>
        private static readonly ObservableCollection<ViewActivity> History = new ObservableCollection<ViewActivity>();

        /// <summary>
        /// Occurs when an item is added, removed, or when the whole list is refreshed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // Handlers attach to the static collection itself, so they stay subscribed until
            // removed, even after the instance is gone.
            add
            {
                ((INotifyCollectionChanged)History).CollectionChanged += value;
            }

            remove
            {
                ((INotifyCollectionChanged)History).CollectionChanged -= value;
            }
        }

        /// <summary>
        /// Get the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static ViewActivity LastAsClone => Snapshot().LastOrDefault();

        /// <summary>
        /// Get the executed process list in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static IEnumerable<ViewProcess> LastProcessListAsClone => LastAsClone?.ExecutedProcessList;

        /// <summary>
        /// Get the executed command list in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static IEnumerable<ViewCommand> LastCommandListAsClone => LastAsClone?.ExecutedCommandList;

        /// <summary>
        /// Get the last state in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static IEnumerable<ViewState> LastStateListAsClone => LastAsClone?.ViewStateList;

        /// <summary>
        /// Get the last executed process in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static ViewProcess LastProcessAsClone => LastProcessListAsClone?.LastOrDefault();

        /// <summary>
        /// Get the last executed command in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static ViewCommand LastCommandAsClone => LastCommandListAsClone?.LastOrDefault();

        /// <summary>
        /// Get the last executed state in the last ViewActivity that is clone from the original instance.
        /// </summary>
        public static ViewState LastStateAsClone => LastStateListAsClone?.LastOrDefault();

        /// <summary>
        /// Get all the history in the read-only collection
        /// </summary>
        /// <returns>All the history in the read-only collection</returns>
        public static ReadOnlyCollection<ViewActivity> ListAllAsReadOnly()
        {
            // The copy is taken under the write lock, so it does not reflect later adds.
            return Snapshot().AsReadOnly();
        }

        /// <summary>
        /// Copy the history under the write lock
        /// </summary>
        /// <returns>A copy of the history</returns>
        private static List<ViewActivity> Snapshot()
        {
            lock (SyncObject)
            {
                return History.ToList();
            }
        }

        /// <summary>
        /// Get the last ViewActivity if exists, otherwise return null with no exception
        /// </summary>
        /// <returns>The last ViewActivity if exists, otherwise return null</returns>
        public static ViewActivity LastOrDefault()
        {
            // Returns null when the history is empty.
            return Snapshot().LastOrDefault();
        }

        /// <summary>
        /// Get the first ViewActivity that match which type is needed
        /// </summary>
        /// <param name="match">A match type</param>
        /// <returns>The first ViewActivity that match which type is needed</returns>
        public static ViewActivity Find(Predicate<ViewActivity> match)
        {
            // Snapshot copies the entry references into a new List under the lock, so Find scans
            // a snapshot and returns the first match or null.
            return Snapshot().Find(match);
        }

        /// <summary>
        /// Get the last ViewActivity that match which type is needed
        /// </summary>
        /// <param name="match">A match type</param>
        /// <returns>The last ViewActivity that match which type is needed</returns>
        public static ViewActivity FindLast(Predicate<ViewActivity> match)
        {
            // Scans the same kind of snapshot as Find, but from the end; null when nothing
            // matches.
            return Snapshot().FindLast(match);
        }

        /// <summary>
        /// Determine whether specific type is exists in the history
        /// </summary>
        /// <param name="match">A match type</param>
        /// <returns>Is a specific type exists in the history</returns>
        public static bool Exists(Predicate<ViewActivity> match)
        {
            // False on an empty history.
            return Snapshot().Exists(match);
        }

        /// <summary>
        /// Update the history
        /// </summary>
        /// <param name="viewActivity">A new ViewActivity with new state</param>
        internal static void Add(ViewActivity viewActivity)
        {
            // ObservableCollection raises CollectionChanged synchronously, so subscribed handlers
            // run inside this lock on the adding thread.
            lock (SyncObject)
            {
                History?.Add(viewActivity);
            }
        }
    }
}
