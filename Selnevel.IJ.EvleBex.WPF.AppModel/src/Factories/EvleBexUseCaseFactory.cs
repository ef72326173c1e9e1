/*
 * Builds use cases entirely through the base AppUseCaseFactory from the type dictionaries it is
 * given, and changes only cleanup, so that shared storage is cleared before the base factory's own
 * cleanup runs.
 */
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Core.Storage;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Factories
{
    public class EvleBexUseCaseFactory : AppUseCaseFactory
    {
        /// <summary>
        /// All four dictionaries pass unchanged to the base constructor.
        /// </summary>
        public EvleBexUseCaseFactory(IReadOnlyDictionary<Type, Type> useCaseTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
            : base(useCaseTypeDictionary, useCaseServiceTypeDictionary, serviceDllWrapperTypeDictionary, dllWrapperArgsDictionary)
        {
        }

        public override void Cleanup()
        {
            StorageFactory.Cleanup();

            base.Cleanup();
        }

    }
}
