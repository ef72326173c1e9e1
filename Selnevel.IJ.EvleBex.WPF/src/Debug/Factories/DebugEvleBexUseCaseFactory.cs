/*
 * Use-case factory of the development modes (debug, capture and GA capture windows). It builds the
 * use cases from the same four type dictionaries as the normal factory.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;

namespace Selnevel.IJ.EvleBex.WPF.Debug.Factories
{
    /// <summary>
    /// デバッグ用UseCaseFactory
    /// </summary>
    public class DebugEvleBexUseCaseFactory : EvleBexUseCaseFactory
    {
        public DebugEvleBexUseCaseFactory(IReadOnlyDictionary<Type, Type> useCaseTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
            : base(useCaseTypeDictionary, useCaseServiceTypeDictionary, serviceDllWrapperTypeDictionary, dllWrapperArgsDictionary)
        {
        }
    }
}
