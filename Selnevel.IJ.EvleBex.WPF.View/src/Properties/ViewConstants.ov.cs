/*
 * Supplies view timing values and signal-strength image paths, each read from the settable
 * Constants object and falling back to a built-in default when that object is absent. Every getter
 * reads Constants at call time, so assigning or replacing it later changes what later reads
 * return.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Properties {
    #region 2.0 Public Static Class OverriderClass
    public static class ViewConstants {
        #region IViewConstants
        /// <summary>
        ///     IViewConstants
        /// </summary>
        public static IViewConstants Constants { get; set; }
        #endregion

        #region NotifyNavigateProcessingStartTime
        /// <summary>
        ///     NotifyNavigateProcessingStartTime
        /// </summary>
        internal static int NotifyNavigateProcessingStartTime {
            // The null-conditional read makes an unassigned Constants yield 500 instead of
            // throwing, while an assigned object's value passes through unchanged, zero included.
            get { return Constants?.NotifyNavigateProcessingStartTime ?? 500; }
        }
        #endregion

        #region NotifyNavigateProcessingTimespan
        /// <summary>
        ///     NotifyNavigateProcessingTimespan
        /// </summary>
        internal static int NotifyNavigateProcessingTimespan {
            get { return Constants?.NotifyNavigateProcessingTimespan ?? 500; }
        }
        #endregion

        #region HIGH_SIGNAL_LEVEL_IMAGE
        /// <summary>
        ///     HIGH_SIGNAL_LEVEL_IMAGE
        /// </summary>
        internal static string HIGH_SIGNAL_LEVEL_IMAGE {
            // The fallback paths here and below are relative, stepping up one folder into
            // Resources/PNG; a null string from an assigned Constants also falls back to them.
            get { return Constants?.HIGH_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_High.png"; }
        }
        #endregion

        #region MIDDLE_SIGNAL_LEVEL_IMAGE
        /// <summary>
        ///     MIDDLE_SIGNAL_LEVEL_IMAGE
        /// </summary>
        internal static string MIDDLE_SIGNAL_LEVEL_IMAGE {
            get { return Constants?.MIDDLE_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_Middle.png"; }
        }
        #endregion

        #region LOW_SIGNAL_LEVEL_IMAGE
        /// <summary>
        ///     LOW_SIGNAL_LEVEL_IMAGE
        /// </summary>
        internal static string LOW_SIGNAL_LEVEL_IMAGE {
            get { return Constants?.LOW_SIGNAL_LEVEL_IMAGE ?? "../Resources/PNG/SignalStrength_Low.png"; }
        }
        #endregion
    }
    #endregion
}
