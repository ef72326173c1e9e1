/*
 * Gives every Singleton<T> object the same lazily created T, stored once per closed generic type
 * in a concurrent dictionary.
 */
using System;
using System.Collections.Concurrent;

namespace Selnevel.IJ.Common.Utility
{
    public class Singleton<T>
       where T : new()
    {
        private static readonly ConcurrentDictionary<Type, T> Instances = new ConcurrentDictionary<Type, T>();

        public T Instance { get => Instances.GetOrAdd(typeof(T), t => new T()); }
    }
}
