/*
 * Builds a screen view model from its type name by reflection. The view model gets one constructor
 * argument, objectArgs = { window handler, use-case list, route navigator (or null) }: the use cases
 * are those listed for the view model type, created by the use-case factory, and the navigator is a
 * new instance of the type listed for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Factories {
    public sealed class ViewModelFactory : IViewModelFactory {
        private readonly IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypes;
        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypes;
        private readonly IAppUseCaseFactory appUseCaseFactory;

        public ViewModelFactory(IReadOnlyDictionary<Type, Type> viewModelRouteNavigatorTypes, IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypes, IAppUseCaseFactory appUseCaseFactory) {
            this.viewModelRouteNavigatorTypes = viewModelRouteNavigatorTypes;
            this.viewModelUseCaseTypes = viewModelUseCaseTypes;
            this.appUseCaseFactory = appUseCaseFactory;
        }

        // The first registered view model is the top page.
        public string TopViewModelName => this.viewModelUseCaseTypes.First().Key.Name;

        public IViewModelBase CreateViewModel(string viewModelName, object windowHandler) {
            if (string.IsNullOrWhiteSpace(viewModelName)) {
                throw new ArgumentNullException(nameof(viewModelName));
            }
            // Matches by short type name; a name with no matching key makes First throw
            // InvalidOperationException.
            Type viewModelType = this.viewModelUseCaseTypes.First(pair => pair.Key.Name == viewModelName).Key;
            IEnumerable<object> useCaseList = this.appUseCaseFactory.CreateAppUseCaseList(this.viewModelUseCaseTypes[viewModelType]);
            this.viewModelRouteNavigatorTypes.TryGetValue(viewModelType, out Type routeNavigatorType);
            object routeNavigator = routeNavigatorType == null ? null : Activator.CreateInstance(routeNavigatorType);
            object[] objectArgs = { windowHandler, useCaseList, routeNavigator };
            return Activator.CreateInstance(viewModelType, new object[] { objectArgs }) as IViewModelBase;
        }

        public void Cleanup() {
            this.appUseCaseFactory.Cleanup();
        }
    }
}
