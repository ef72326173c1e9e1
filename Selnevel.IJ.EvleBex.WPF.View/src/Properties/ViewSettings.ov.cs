/*
 * Holds the view layer's settings object in a settable static property with no default, so it
 * stays null until something assigns it.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Properties {
    #region Using Directives;

    using App.Properties;
    #endregion

    #region 2.0 Public Static Class OverriderClass
    public static class ViewSettings {
        #region IViewSettings
        /// <summary>
        ///     IViewSettings
        /// </summary>
        public static IViewSettings Settings { get; set; }
        #endregion
    }
    #endregion
}
