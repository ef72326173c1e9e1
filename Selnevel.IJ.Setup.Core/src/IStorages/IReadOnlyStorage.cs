using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Selnevel.IJ.Setup.Core.IStorages
{
    /// <summary>
    /// Defines ReadOnly Storage of collection data.
    /// </summary>
    /// <typeparam name="T">Type of collection item.</typeparam>
    public interface IReadOnlyStorage<T> : INotifyCollectionChanged
    {
        #region Methods

        /// <summary>
        /// Get collection from storage.
        /// </summary>
        /// <returns>The collection data.</returns>
        ReadOnlyCollection<T> ListAllAsReadOnly();

        /// <summary>
        /// Count the number of storage item.
        /// </summary>
        /// <returns>The number of storage item.</returns>
        int Count();


        #endregion Methods
    }
}
