/*
 * Builds web manual and redirect URLs by concatenating query parameters onto base addresses from
 * AppModelConstants. WebManualType requests pass through a chain of CreateUrl overloads. Each
 * overload calls the shorter one and appends more parameters (first DEV, then PDR and ERR), and an
 * empty string propagates when the type has no FNC entry. WebManualRedirectType requests need both
 * an FNC and a CHA table entry, pick the dashboard or learn-more layout, and record the result in
 * shared storage. Language comes from the exe language ID, region and country from the current
 * culture, and device ID and serial number have spaces turned into '+' or get a default when
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
namespace Selnevel.IJ.EvleBex.WPF.AppModel
{
    /// <summary>
    /// （言語別の）マニュアルURLを作成し保持する
    /// </summary>
    public static class EvleBexWebManualProcessor
    {
        /// <summary>
        /// webマニュアルのURLを作成する。
        /// </summary>
        /// <param name="manualType">名称</param>
        /// <returns>url</returns>
        public static string CreateWebManualUrl(WebManualType manualType)
        {
            // The public overloads only forward to the matching CreateUrl overload.
            return CreateUrl(manualType);
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <param name="deviceID">DeviceID</param>
        /// <returns>url</returns>
        public static string CreateWebManualUrl(WebManualType manualType, string deviceID)
        {
            return CreateUrl(manualType, deviceID);
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="pdr">pdr(deviceModelName)</param>
        /// <param name="error">error</param>
        /// <returns>url</returns>
        public static string CreateWebManualUrl(WebManualType manualType, string deviceID, string pdr, string error)
        {
            return CreateUrl(manualType, deviceID, pdr, error);
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="pdr">pdr(deviceModelName)</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <returns>url</returns>
        public static string CreateWebManualUrl(WebManualRedirectType manualType, string deviceID, string pdr, string serialNumber)
        {
            // If either table lacks the type, the method returns early and nothing is stored.
            if (!GetParam(manualType, AppModelDictionaries.FNCRedirectParamDictionary, out var fnc))
            {
                return string.Empty;
            }

            if (!GetParam(manualType, AppModelDictionaries.CHAParamDictionary, out var cha))
            {
                return string.Empty;
            }

            var url = string.Empty;

            // Only these four types produce a URL. Any other type that has both table entries
            // falls through to default and keeps the empty url.
            switch (manualType)
            {
                case WebManualRedirectType.WEB_LearnMorePrinter:
                case WebManualRedirectType.WEB_LearnMorePrinterViaEISR:
                    url = CreateUrlForLearnMorePrinter(fnc, cha, deviceID, pdr, serialNumber);
                    break;
                case WebManualRedirectType.WEB_DashBoard:
                case WebManualRedirectType.WEB_DashBoardViaEISR:
                    url = CreateUrlForDashBoard(fnc, cha, deviceID, pdr);
                    break;
                default:
                    break;
            }

            // The type/url pair is added on every call that passes both lookups, including when
            // url stayed empty.
            StorageFactory.GetSharedInstance<IMSetupWebManualURLInfo<WebManualRedirectType>>().Add(new EvleBexWebManualURLInfo<WebManualRedirectType>(manualType, url));
            return url;
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <returns>url</returns>
        public static string CreateUrl(WebManualType manualType)
        {
            // An entry whose value is an empty string still passes here and yields "FNC=" with no
            // value.
            if (!GetParam(manualType, AppModelDictionaries.FNCParamDictionary, out var fnc))
            {
                return string.Empty;
            }

            // With default constants and an unknown language ID, a type with no CTV or CTN setting
            // gives BaseURL_RD2 + "FNC=<fnc>&OSV=W&LNG=EN".
            var url = AppModelConstants.BaseURL_RD2;
            url += @"FNC=" + fnc;
            url += AppModelConstants.ParamSep + @"OSV=W";
            // CTV is added only for types listed in SetCTVParamLists. CTN is added only for types
            // that have an entry in CTNParamDictionary.
            if (AppModelDictionaries.SetCTVParamLists.Contains(manualType))
            {
                url += AppModelConstants.ParamSep + @"CTV=" + AppModelConstants.ContentsVer;
            }

            url += AppModelConstants.ParamSep + @"LNG=" + GetISOLangID();
            if (AppModelDictionaries.CTNParamDictionary.TryGetValue(manualType, out var ctn))
            {
                url += AppModelConstants.ParamSep + @"CTN=" + ctn;
            }

            return url;
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <param name="deviceID">DeviceID</param>
        /// <returns>url</returns>
        private static string CreateUrl(WebManualType manualType, string deviceID)
        {
            // DEV is appended after the base manual URL; a type with no FNC entry yields an
            // empty string.
            var url = CreateUrl(manualType);
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            // For example, device ID "ABC 123" becomes "DEV=ABC+123", and a null or empty ID
            // becomes DEV=Unknown under the default constants.
            return url + AppModelConstants.ParamSep + @"DEV=" + GetEncodeDeviceID(deviceID);
        }

        /// <summary>webマニュアルのURLを作成する。</summary>
        /// <param name="manualType">名称</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="pdr">pdr(deviceModelName)</param>
        /// <param name="err">エラー情報</param>
        /// <returns>url</returns>
        private static string CreateUrl(WebManualType manualType, string deviceID, string pdr, string err)
        {
            // PDR and ERR are appended as given, with no encoding or null handling; a type with no
            // FNC entry yields an empty string.
            var url = CreateUrl(manualType, deviceID);
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            return url +
                AppModelConstants.ParamSep + @"PDR=" + pdr +
                AppModelConstants.ParamSep + @"ERR=" + err;
        }

        /// <summary>
        /// webマニュアルのURLを作成する(dashboard)
        /// </summary>
        /// <param name="fnc">fnc</param>
        /// <param name="cha">cha</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="pdr">pdr(deviceModelName)</param>
        /// <returns>url</returns>
        private static string CreateUrlForDashBoard(string fnc, string cha, string deviceID, string pdr)
        {
            // Rejects table entries that exist but hold empty values, which GetParam lets through.
            if (string.IsNullOrEmpty(fnc) || string.IsNullOrEmpty(cha))
            {
                return string.Empty;
            }

            // Two parameter groups joined by the RedirectParamSep token: first FNC, CHA, RES, LNG,
            // DEV, OSV, ARA and SFV (the app version), then OSV, DEV, CTV and LNG again. DEV and
            // LNG are computed twice from the same inputs, so both groups carry identical values.
            return AppModelConstants.BaseURL_RD + @"FNC=" + fnc +
                AppModelConstants.ParamSep + @"CHA=" + cha +
                AppModelConstants.ParamSep + @"RES=" + GetRESforRedirctServer(pdr) +
                AppModelConstants.ParamSep + @"LNG=" + GetISOLangID() +
                AppModelConstants.ParamSep + @"DEV=" + GetEncodeDeviceID(deviceID) +
                AppModelConstants.ParamSep + @"OSV=W" +
                AppModelConstants.ParamSep + @"ARA=" + GetCountryforRedirctServer() +
                AppModelConstants.ParamSep + @"SFV=" + AppModelConstants.AppVersion +
                AppModelConstants.ParamSep + AppModelConstants.RedirectParamSep +
                AppModelConstants.ParamSep + @"OSV=W" +
                AppModelConstants.ParamSep + @"DEV=" + GetEncodeDeviceID(deviceID) +
                AppModelConstants.ParamSep + @"CTV=" + AppModelConstants.ContentsVer +
                AppModelConstants.ParamSep + @"LNG=" + GetISOLangID();
        }

        /// <summary>
        /// webマニュアルのURLを作成する(learnmore)
        /// </summary>
        /// <param name="fnc">fnc</param>
        /// <param name="cha">cha</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="pdr">pdr(deviceModelName)</param>
        /// <param name="serialNumber">serial</param>
        /// <returns>url</returns>
        private static string CreateUrlForLearnMorePrinter(string fnc, string cha, string deviceID, string pdr, string serialNumber)
        {
            if (string.IsNullOrEmpty(fnc) || string.IsNullOrEmpty(cha))
            {
                return string.Empty;
            }

            // Same layout as the dashboard URL except that SFV is absent from the first group and
            // PSE (the encoded serial) ends the second group.
            return AppModelConstants.BaseURL_RD + @"FNC=" + fnc +
                AppModelConstants.ParamSep + @"CHA=" + cha +
                AppModelConstants.ParamSep + @"RES=" + GetRESforRedirctServer(pdr) +
                AppModelConstants.ParamSep + @"LNG=" + GetISOLangID() +
                AppModelConstants.ParamSep + @"DEV=" + GetEncodeDeviceID(deviceID) +
                AppModelConstants.ParamSep + @"OSV=W" +
                AppModelConstants.ParamSep + @"ARA=" + GetCountryforRedirctServer() +
                AppModelConstants.ParamSep + AppModelConstants.RedirectParamSep +
                AppModelConstants.ParamSep + @"OSV=W" +
                AppModelConstants.ParamSep + @"DEV=" + GetEncodeDeviceID(deviceID) +
                AppModelConstants.ParamSep + @"CTV=" + AppModelConstants.ContentsVer +
                AppModelConstants.ParamSep + @"LNG=" + GetISOLangID() +
                AppModelConstants.ParamSep + @"PSE=" + GetEncodeSerialNumber(serialNumber);
        }

        /// <summary>
        /// FNCが存在するかを確認しreturnする。
        /// </summary>
        /// <param name="manualType">名称</param>
        /// <param name="fncTable">FNCテーブル</param>
        /// <param name="fnc">FNC</param>
        /// <returns>true:成功/false:失敗</returns>
        private static bool GetParam(WebManualType manualType, IReadOnlyDictionary<WebManualType, string> fncTable, out string fnc)
        {
            // The out value is set to empty before any check, so every false return leaves callers
            // holding an empty string.
            fnc = string.Empty;
            if (fncTable == null)
            {
                return false;
            }

            if (!fncTable.TryGetValue(manualType, out var result))
            {
                return false;
            }

            fnc = result;
            return true;
        }

        /// <summary>
        /// FNCが存在するかを確認しreturnする。
        /// </summary>
        /// <param name="manualType">名称</param>
        /// <param name="fncTable">FNCテーブル</param>
        /// <param name="fnc">FNC</param>
        /// <returns>true:成功/false:失敗</returns>
        private static bool GetParam(WebManualRedirectType manualType, IReadOnlyDictionary<WebManualRedirectType, string> fncTable, out string fnc)
        {
            // Same logic as the WebManualType overload. It exists separately because the
            // dictionary key type differs.
            fnc = string.Empty;
            if (fncTable == null)
            {
                return false;
            }

            if (!fncTable.TryGetValue(manualType, out var result))
            {
                return false;
            }

            fnc = result;
            return true;
        }

        /// <summary>
        /// 言語情報を取得しちゃんと取れてなかったらデフォルト値をreturnします。
        /// </summary>
        /// <returns>ISOのID</returns>
        private static string GetISOLangID()
        {
            // Looks up CommonAppModelSettings.ExeLangID. An ID missing from the table gives
            // LangDefault, which is "EN" unless injected constants override it.
            if (CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out var isoID))
            {
                return isoID;
            }

            return AppModelConstants.LangDefault;
        }

        /// <summary>
        /// 地域情報を取得しちゃんと取れてなかったらデフォルト値をreturnします。
        /// </summary>
        /// <returns>地域情報</returns>
        private static string GetRESforRedirctServer(string pdr)
        {
            // A non-empty pdr is returned unchanged. The region lookup below runs only when pdr is
            // null or empty.
            if (!string.IsNullOrEmpty(pdr))
            {
                return pdr;
            }

            // Three-letter code of the current culture's region, for example "USA" for en-US.
            string region = new RegionInfo(CultureInfo.CurrentCulture.Name).ThreeLetterISORegionName;
            string result = AppModelConstants.ResDefault;
            // Scans every entry without stopping. If several keys match, the last one visited
            // wins, and no match keeps ResDefault.
            foreach (var kv in AppModelDictionaries.RegidenceDictionary)
            {
                if (kv.Key == region)
                {
                    result = kv.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// 国情報を取得
        /// </summary>
        /// <returns>国情報</returns>
        private static string GetCountryforRedirctServer()
        {
            // Two-letter region code, for example "US" for en-US. It is read fresh on each call,
            // so later culture changes are picked up.
            return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
        }

        /// <summary>
        /// 変換済みデバイスIDを取得する。
        /// </summary>
        /// <param name="deviceID">変換前デバイスID</param>
        /// <returns>変換済みデバイスID</returns>
        private static string GetEncodeDeviceID(string deviceID)
        {
            if (string.IsNullOrEmpty(deviceID))
            {
                return AppModelConstants.DeviceDefault;
            }

            // Only spaces are replaced, for example "ABC 12 3" becomes "ABC+12+3". All other
            // characters pass through as they are.
            return deviceID.Replace(@" ", @"+");
        }

        /// <summary>
        /// 変換済みシリアル番号を取得する。
        /// </summary>
        /// <param name="serial">シリアル番号</param>
        /// <returns>変換済みシリアル番号</returns>
        private static string GetEncodeSerialNumber(string serial)
        {
            if (string.IsNullOrEmpty(serial))
            {
                return AppModelConstants.SerialDefault;
            }

            // Same handling as device IDs, with SerialDefault as the fallback for null or empty
            // input.
            return serial.Replace(@" ", @"+");
        }
    }
}
