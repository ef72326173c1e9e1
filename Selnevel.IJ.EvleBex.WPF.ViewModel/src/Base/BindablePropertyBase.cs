/*
 * INotifyPropertyChanged base for view models: SetProperty stores a changed value and raises
 * PropertyChanged for it through BindingHelper.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    public abstract class BindablePropertyBase : INotifyPropertyChanged
    {
        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and notifies; returns false, without notifying, when the value is unchanged.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return BindingHelper.SetProperty(ref field, value, this.PropertyChanged, this, propertyName);
        }
    }
}
