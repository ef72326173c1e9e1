/*
 * Exposes the popup-type and message-box lookup tables by passing through to the settable
 * Dictionaries object, which is read again on every access.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Properties {
    #region Using Directives;

    using System;
    using System.Collections.Generic;
    using Common.View.MessageBox;
    using ViewModel.Properties;

    #endregion

    #region 2.0 Public Static Class OverriderClass
    public static class ViewDictionaries {
        #region IViewDictionaries
        /// <summary>
        ///     IViewDictionaries
        /// </summary>
        public static IViewDictionaries Dictionaries { get; set; }
        #endregion

        #region PopupTypeDictionary
        /// <summary>
        ///     PopupTypeDictionary
        /// </summary>
        internal static IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary {
            // Unlike the view constants, there is no fallback here: both getters return null until
            // Dictionaries is assigned, so callers must check for null before looking anything up.
            get { return Dictionaries?.PopupTypeDictionary; }
        }
        #endregion

        #region MessageBoxTypeInfoDictonary
        /// <summary>
        ///     MessageBoxTypeInfoDictonary
        /// </summary>
        internal static IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary {
            get { return Dictionaries?.MessageBoxTypeInfoDictonary; }
        }
        #endregion
    }
    #endregion
}
