/*
 * The use-case side that ViewModelFactory builds the screens' use cases with; the application's
 * use-case factory implements it.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Common.ViewModel.FactoryInterfaces
{
    public interface IAppUseCaseFactory
    {
        /// <summary>
        /// Creates one use-case object for each of the given use-case types, in that order.
        /// </summary>
        /// <param name="appUseCaseTypes">Use-case types a screen needs</param>
        /// <returns>The use-case objects</returns>
        IEnumerable<object> CreateAppUseCaseList(IEnumerable<Type> appUseCaseTypes);

        /// <summary>
        /// Releases what the factory has created.
        /// </summary>
        void Cleanup();
    }
}
