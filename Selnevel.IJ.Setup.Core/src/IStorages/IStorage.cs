using System;

namespace Selnevel.IJ.Setup.Core.IStorages
{
    /// <summary>
    /// Defines Storage of collection data.
    /// </summary>
    /// <typeparam name="T">Type of collection item.</typeparam>
    public interface IStorage<T> : IReadOnlyStorage<T> where T : class
    {
        #region Methods

        /// <summary>
        /// Store a new item.
        /// </summary>
        /// <param name="item">The added item.</param>
        void Add(T item);

        /// <summary>
        /// Update a new specified item, which is matched a filter.
        /// </summary>
        /// <param name="match">Descriminating expression for collection item.</param>
        /// <param name="updateItem">Updated item.</param>
        /// <returns>True as update the collection.</returns>
        bool Update(Func<T, bool> match, T updateItem);

        /// <summary>
        /// Remove all data in storage.
        /// </summary>
        void RemoveAll();


        #endregion Methods
    }
}
