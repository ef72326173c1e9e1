/*
 * Writes a property's backing field and raises PropertyChanged only when the value really changes,
 * then returns whether it did.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.Common.Utility
{
    public static class BindingHelper
    {
        /// <summary>
        /// Raise [PropertyChanged] event of [INotifyPropertyChanged] of [caller] when [value] doesn't equal to [field]
        /// </summary>
        /// <typeparam name="T">Property type</typeparam>
        /// <param name="field">Property field</param>
        /// <param name="value">Set value</param>
        /// <param name="propertyChanged">Recommended to set [this.PropertyChanged]. The assembly or project of its instance May be different than caller.ToString().</param>
        /// <param name="caller">caller instance.</param>
        /// <param name="propertyName">Caller member name</param>
        /// <returns>return if the value was changed</returns>
        public static bool SetProperty<T>(ref T field, T value, PropertyChangedEventHandler propertyChanged, object caller, [CallerMemberName] string propertyName = null)
        {
            // object.Equals treats two nulls as equal and otherwise calls the value's Equals, so
            // setting null over null, or 5 over a boxed 5, returns false without raising the
            // event.
            if (object.Equals(field, value))
            {
                return false;
            }

            // The field is written before the event is raised, so handlers that read the property
            // back already see the new value.
            field = value;

            propertyChanged?.Invoke(caller, new PropertyChangedEventArgs(propertyName));

            return true;
        }
    }
}
