/*
 * Exposes the host-set app-model lookup tables (IAppModelDictionaries, set by the application at
 * start). Every member is null while Dictionaries is unset.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Properties
{
    public static class AppModelDictionaries
    {
        /// <summary>
        /// Each property below reads this anew on every access and nothing is cached, so assigning
        /// a new instance later changes what all of them return from then on.
        /// </summary>
        public static IAppModelDictionaries Dictionaries { get; set; }

        public static IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary => Dictionaries?.DLProcessTypeFolderDictionary;

        public static IReadOnlyDictionary<string, string> DriverAppDictionary => Dictionaries?.DriverAppDictionary;

        public static IReadOnlyDictionary<string, string> RegidenceDictionary => Dictionaries?.RegidenceDictionary;

        public static IReadOnlyDictionary<string, string> AppInstallSubLangDictionary => Dictionaries?.AppInstallSubLangDictionary;

        /// <summary>
        /// CTNParamDictionary and FNCParamDictionary are keyed by WebManualType, while
        /// FNCRedirectParamDictionary and CHAParamDictionary below use WebManualRedirectType, so a
        /// lookup must use the matching key type.
        /// </summary>
        public static IReadOnlyDictionary<WebManualType, string> CTNParamDictionary => Dictionaries?.CTNParamDictionary;

        public static IReadOnlyDictionary<WebManualType, string> FNCParamDictionary => Dictionaries?.FNCParamDictionary;

        /// <summary>
        /// A list rather than a dictionary, so callers test whether a WebManualType is a member
        /// instead of looking up a value for it.
        /// </summary>
        public static IReadOnlyList<WebManualType> SetCTVParamLists => Dictionaries?.SetCTVParamLists;

        public static IReadOnlyDictionary<WebManualRedirectType, string> FNCRedirectParamDictionary => Dictionaries?.FNCRedirectParamDictionary;

        public static IReadOnlyDictionary<WebManualRedirectType, string> CHAParamDictionary => Dictionaries?.CHAParamDictionary;

        /// <summary>
        /// These four tables have the same types, in the same order, as the four arguments of
        /// AppUseCaseFactory's constructor: app use case to core use case, core use case to
        /// services, service to DLL wrappers, and DLL wrapper to constructor arguments.
        /// </summary>
        public static IReadOnlyDictionary<Type, Type> UseCaseTypeDictionary => Dictionaries?.UseCaseTypeDictionary;

        public static IReadOnlyDictionary<Type, IEnumerable<Type>> UseCaseServiceTypeDictionary => Dictionaries?.UseCaseServiceTypeDictionary;

        public static IReadOnlyDictionary<Type, IEnumerable<Type>> ServiceDllWrapperTypeDictionary => Dictionaries?.ServiceDllWrapperTypeDictionary;

        public static IReadOnlyDictionary<Type, IEnumerable<object>> DllWrapperArgsDictionary => Dictionaries?.DllWrapperArgsDictionary;
    }
}
