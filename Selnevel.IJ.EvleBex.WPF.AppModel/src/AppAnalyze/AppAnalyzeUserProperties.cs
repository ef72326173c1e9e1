/*
 * Supplies fixed key names for six user properties and a function that builds a dictionary of
 * their current values from application settings and collected usage info. The key names are
 * static read-only properties; the function reads them as dictionary keys, so a renamed key
 * changes what every caller receives. Each call to the function assembles a new dictionary, so the
 * values reflect the settings at the time of the call rather than at startup.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.AppAnalyze {
    /// <summary>
    /// AnalyzeUserProperties
    /// All The MPM User properties.
    /// </summary>
    public class AppAnalyzeUserProperties {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AppAnalyzeUserProperties() {
        }

        /// <summary>
        /// display_language
        /// </summary>
        public static string UserProp_display_language {
            get;
        } = "display_language";

        /// <summary>
        /// execute_type
        /// </summary>
        public static string UserProp_execute_type {
            get;
        } = "execute_type";

        /// <summary>
        /// pc_account_type
        /// </summary>
        public static string UserProp_pc_account_type {
            get;
        } = "pc_account_type";

        /// <summary>
        /// dotnet_version
        /// </summary>
        public static string UserProp_dotnet_version {
            get;
        } = "dotnet_version";

        /// <summary>
        /// target_printer
        /// </summary>
        public static string UserProp_target_printer {
            get;
        } = "target_printer";

        /// <summary>
        /// printer_type
        /// </summary>
        public static string UserProp_printer_type {
            get;
        } = "printer_type";

        /// <summary>
        /// Get MPM UserProperty Dictionary
        /// </summary>
        public static Func<IReadOnlyDictionary<string, string>> GaUserPropDictionaryFunc {
            get; } = () => {
                // A new dictionary is built on every call; because Dictionary.Add throws on a
                // duplicate key, each key must be added exactly once below.
                Dictionary<string, string> userProp = new Dictionary<string, string>();
                userProp.Add(AppAnalyzeUserProperties.UserProp_display_language, AppModelSettings.SelectedLangId);
                userProp.Add(AppAnalyzeUserProperties.UserProp_execute_type, "direct");
                userProp.Add(AppAnalyzeUserProperties.UserProp_dotnet_version, AppModelSettings.DotNetVersion);
                userProp.Add(UserProp_target_printer, UsageInfoCollector.ExtractUsageInfoValueStr("TargetDeviceID", string.Empty));

                // Only the Admin account type maps to "Administrator"; every other value,
                // including any added later, becomes "other".
                if (AppModelSettings.LoginUserAccount == AccountType.Admin) {
                    userProp.Add(AppAnalyzeUserProperties.UserProp_pc_account_type, "Administrator");
                }
                else {
                    userProp.Add(AppAnalyzeUserProperties.UserProp_pc_account_type, "other");
                }

                userProp.Add(UserProp_printer_type, UsageInfoCollector.ExtractUsageInfoValueStr("PrinterType", string.Empty));

                // Returned through IReadOnlyDictionary, so callers cannot add keys through that
                // interface.
                return userProp;
            };
    }
}
