/*
 * Hands out one shared in-memory store per item type: the first request for a type creates a
 * Storage<T>, and every later request returns that same object, so writers and readers share one
 * collection.
 */
namespace Selnevel.IJ.Setup.Core
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.Storage;
    using Selnevel.IJ.Setup.Core.IStorages;

    /// <summary>
    /// ストレージファクトリー
    /// </summary>
    public static class StorageFactory
    {
        /// <summary>
        /// 共有オブジェクトを生成する
        /// </summary>
        public static IReadOnlyStorage<T> GetSharedInstanceAsReadOnly<T>() where T : class
        {
            return GetSharedInstance<T>();
        }

        /// <summary>
        /// 共有オブジェクトを生成する
        /// </summary>
        public static IStorage<T> GetSharedInstance<T>() where T : class
        {
            Storage<T> storage = StorageInstances?.Find(x => x is Storage<T>) as Storage<T>;
            if (storage == null)
            {
                storage = new Storage<T>();
                StorageInstances.Add(storage);
            }

            return storage as IStorage<T>;
        }

        /// <summary>
        /// Cleanup Storage
        /// </summary>
        public static void Cleanup()
        {
            // Stores already handed out keep their items, and their holders keep using them; only
            // later requests get a fresh, empty store.
            StorageInstances.Clear();
        }

        private static List<object> StorageInstances { get; } = new List<object>();
    }
}
