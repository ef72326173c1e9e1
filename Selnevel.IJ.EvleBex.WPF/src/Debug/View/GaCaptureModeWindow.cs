/*
 * Capture window of the GA capture mode: the same control window, with the route navigators the
 * mode hands over (DebugRouteNavigator for every screen), so each screen's commands can be tried
 * and their analytics events recorded while the screen stays.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// GA キャプチャーモードのウィンドウ
    /// </summary>
    public class GaCaptureModeWindow : CaptureModeWindow
    {
        public GaCaptureModeWindow(
            IReadOnlyDictionary<string, string> viewModelNameScreenIdDictionary,
            IReadOnlyDictionary<object, string> popupScreenIdDictionary,
            IReadOnlyDictionary<object, string> messageBoxScreenIdDictionary,
            IReadOnlyDictionary<Type, Type> routeNavigatorTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary,
            Action<int> changeLangID)
            : base(viewModelNameScreenIdDictionary, popupScreenIdDictionary, messageBoxScreenIdDictionary, routeNavigatorTypeDictionary, viewModelUseCaseTypeDictionary, changeLangID)
        {
            Title = "GaCaptureMode";
        }
    }
}
