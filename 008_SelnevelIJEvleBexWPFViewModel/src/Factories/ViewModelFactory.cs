/*
 * Builds a screen view model from its runtime type by reflection. It passes the window handler and
 * the use-case list as the two constructor arguments.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Factories {
    public sealed class ViewModelFactory {
        public static ViewModelBase CreateInstance(Type viewModelType, object windowHandler, IEnumerable<object> evlebexUseCaseList) {
            if (viewModelType == null) {
                throw new ArgumentNullException("viewModelType");
            }
            // Rejects types outside the ViewModelBase hierarchy before any constructor is run.
            if (!typeof(ViewModelBase).IsAssignableFrom(viewModelType)) {
                throw new ArgumentOutOfRangeException("viewModelType");
            }
            object[] parameters = {windowHandler, evlebexUseCaseList};
            return Activator.CreateInstance(viewModelType, parameters) as ViewModelBase;
        }
    }
}
