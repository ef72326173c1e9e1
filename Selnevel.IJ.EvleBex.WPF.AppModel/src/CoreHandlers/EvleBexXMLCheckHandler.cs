/*
 * Decides, from setup XML data, whether an app applies to the running machine: by language, by
 * membership in the required or ignored app lists, and by comparing supported OS entries with the
 * running Windows version and bitness. The OS check runs as a pipeline. The public IsSupportOS
 * parses each entry into an OSInfoForCheck and drops malformed ones. GetCoverOSCheckResult then
 * turns each entry that matches the OS bitness into an OSCompareResult. The private IsSupportOS
 * overload folds those results into one answer. Listed versions and the running version both pass
 * through the same rule that treats Windows 10 builds of 22000 or more as major version 11, so
 * they compare on one scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// MSetup用のIXMLCheckHandlerクラス
    /// </summary>
    public class EvleBexXMLCheckHandler : IXMLCheckHandler
    {
        /// <summary>
        /// Win11最小Build値
        /// </summary>
        private static readonly int Win11MinimumBuild = 22000;

        /// <summary>
        /// 使用言語が対象かどうか調べます。
        /// </summary>
        /// <param name="langID">言語識別ID</param>
        /// <returns>対象ならtrue、対象でないならfalse。</returns>
        public bool IsTargetLangApp(string langID)
        {
            // If ExeLangID has no entry in the dictionary, TryGetValue leaves langStr null, and
            // then only a null langID counts as a match.
            string langStr;

            // 実行環境の言語
            CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary
                .TryGetValue(CommonAppModelSettings.ExeLangID, out langStr);

            // 実行環境言語とアプリの言語が一致すればOk
            if ((langID == langStr))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定したアプリIDを持つアプリが必須アプリかどうか調べます。
        /// </summary>
        /// <param name="appID">アプリIDを</param>
        /// <returns>必須アプリならtrue、必須アプリ出ないならfalse</returns>
        public bool IsRequiredApp(string appID)
        {
            // Uses exact, case-sensitive string equality against each entry of RequiredAppList and
            // returns true at the first hit.
            foreach (var reqAppID in AppModelConstants.RequiredAppList)
            {
                if (appID == reqAppID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 指定したアプリIDを持つアプリが無視するアプリかどうか調べます。
        /// </summary>
        /// <param name="appID">アプリID</param>
        /// <returns>無視アプリならtrue、それ以外ならfalse。</returns>
        public bool IsIgnoreApp(string appID)
        {
            // Runs the same exact-match scan as IsRequiredApp, but over IgnoreAppList.
            foreach (var reqAppID in AppModelConstants.IgnoreAppList)
            {
                if (appID == reqAppID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 対応OSか調べます。
        /// </summary>
        /// <param name="supportedOSInfos">対応OS情報リスト</param>
        /// <returns>対応OSならtrue、対応OSでないならfalse。</returns>
        public bool IsSupportOS(List<ISupportedOSInfo> supportedOSInfos)
        {
            // A null list is rejected before parsing, because ParseOSInfo would otherwise fail
            // while enumerating it.
            if (supportedOSInfos == null)
            {
                throw new ArgumentNullException(nameof(supportedOSInfos));
            }

            List<OSInfoForCheck> oSInfoListForCheck;

            // ICoreObjects.IXMLInfos.ISupportedOSInfo から OSInfoForCheck を取得します。
            ParseOSInfo(supportedOSInfos, out oSInfoListForCheck);

            List<OSCompareResult> oSCompareResults;

            // OSInfoForCheckから OSCompareResultを取得します
            GetCoverOSCheckResult(oSInfoListForCheck, out oSCompareResults);

            // This calls the private overload that takes List<OSCompareResult>. If every entry is
            // malformed or for the other bitness, there are no results and the answer is false.
            return IsSupportOS(oSCompareResults);
        }

        /// <summary>
        /// ICoreObjects.IXMLInfos.ISupportedOSInfo から OSInfoForCheck を取得します。
        /// </summary>
        /// <param name="supportedOSInfos">外部情報</param>
        /// <param name="oSInfoListForCheck">内部情報</param>
        internal void ParseOSInfo(List<ISupportedOSInfo> supportedOSInfos, out List<OSInfoForCheck> oSInfoListForCheck)
        {
            // A new list is always built. Entries that fail a parse are skipped rather than
            // failing the whole call, so the output can be shorter than the input, or empty.
            oSInfoListForCheck = new List<OSInfoForCheck>();

            foreach (var item in supportedOSInfos)
            {
                var oSInfoForCheck = new OSInfoForCheck();

                // Architecture must be an integer string. IsMatchArchitecture later treats 1 as
                // 64-bit and 0 as 32-bit, and any other number never matches.
                if (!int.TryParse(item.Architecture, out var arch))
                {
                    // Architecture情報が不正なら対象外
                    continue;
                }

                oSInfoForCheck.Arch = arch;

                // An OsVer of "10.0.22621" becomes major 11, minor 0 (see TrySplitOsVer); an
                // unusable OsVer drops the entry.
                if (!TrySplitOsVer(item.OsVer, out var osMajor, out var osMinor))
                {
                    // OsVer情報が不正であった場合対象外
                    continue;
                }

                oSInfoForCheck.OSMajor = osMajor;

                oSInfoForCheck.OSMinor = osMinor;

                // An SpVer ending in an uppercase "S" marks a stop OS. An entry like that, if
                // older than the running OS, is reported as OS_COMPARE_LOW_LIMIT, which fails the
                // whole check unless some entry matches.
                if (item.SpVer.EndsWith("S", StringComparison.InvariantCulture))
                {
                    oSInfoForCheck.IsStopOS = true;
                }

                oSInfoListForCheck.Add(oSInfoForCheck);
            }
        }

        /// <summary>
        /// 稼働環境OSバージョンを取得します。
        /// </summary>
        /// <param name="osMajor">メジャー</param>
        /// <param name="osMinor">マイナー</param>
        /// <param name="osBuild">ビルドバージョン</param>
        protected internal virtual void SetExecuteOSVersion(out int osMajor, out int osMinor, out int osBuild)
        {
            // This is virtual so a subclass can supply the running version instead of
            // Environment.OSVersion; GetCoverOSCheckResult gets the running version through this
            // method.
            osMajor = Environment.OSVersion.Version.Major;

            osMinor = Environment.OSVersion.Version.Minor;

            osBuild = Environment.OSVersion.Version.Build;
        }

        /// <summary>
        /// OSVer情報をメジャーバージョンとマイナーバージョンに分割します。
        /// </summary>
        /// <param name="osVer">"メジャーバージョン.マイナーバージョン.ビルドバージョン"の形式で設定されたバージョン情報</param>
        /// <param name="osMajor">OSのメジャーバージョン</param>
        /// <param name="osMinor">OSのマイナーバージョン</param>
        /// <returns>分割結果</returns>
        private static bool TrySplitOsVer(string osVer, out int osMajor, out int osMinor)
        {
            osMajor = 0;
            osMinor = 0;

            // A null osVer gives a null list, and the method returns false.
            var osVerArray = osVer?.Split('.').ToList();

            if (osVerArray == null)
            {
                return false;
            }

            // Only two- or three-part versions are accepted. "6.1" and "10.0.19045" pass; "10" and
            // "10.0.19045.1" return false.
            if ((osVerArray.Count != 2) && (osVerArray.Count != 3))
            {
                return false;
            }

            if (!int.TryParse(osVerArray.ElementAtOrDefault(0), out osMajor))
            {
                return false;
            }

            if (!int.TryParse(osVerArray.ElementAtOrDefault(1), out osMinor))
            {
                return false;
            }

            // The build part is read only when the major version is 10. So "6.1.x" returns true
            // even if x is not a number, while "10.0.x" needs a numeric x.
            if ((osVerArray.Count == 3) && (osMajor == 10))
            {
                if (!int.TryParse(osVerArray.ElementAtOrDefault(2), out int osBuild))
                {
                    return false;
                }

                // Example: "10.0.22000" becomes major 11, minor 0, while "10.0.19045" stays 10. A
                // two-part "10.0" has no build and stays 10.
                if (osBuild >= Win11MinimumBuild)
                {
                    osMajor = 11;
                }
            }

            return true;
        }


        /// <summary>
        /// OSバージョンの機種との照合結果を取得します。
        /// </summary>
        /// <param name="oSInfoListForCheck">外部情報</param>
        /// <param name="oSCompareResults">内部情報</param>
        private void GetCoverOSCheckResult(List<OSInfoForCheck> oSInfoListForCheck, out List<OSCompareResult> oSCompareResults)
        {
            // 稼働環境OSバージョンを取得します。
            SetExecuteOSVersion(
                out int osMajor, out int osMinor, out int osBuild);

            // Applies the same Windows 11 promotion to the running OS. A machine on build 22631 is
            // therefore compared as 11.x against listed entries that were promoted the same way.
            if ((osMajor == 10) && (osBuild >= Win11MinimumBuild))
            {
                osMajor = 11;
            }

            // OSバージョンの機種との照合結果を取得します
            oSCompareResults = new List<OSCompareResult>();

            // Each entry yields at most one result. Entries for the other bitness add nothing; the
            // rest compare major version first, then minor. The build plays no part beyond the
            // promotion to 11.
            foreach (OSInfoForCheck item in oSInfoListForCheck)
            {
                if (!IsMatchArchitecture(item.Arch))
                {
                    continue;
                }

                // Worked trace on a 64-bit machine reporting 10.0.19045 (major 10, minor 0): a
                // 64-bit entry 11.0 gives OS_COMPARE_HIGH, and entry 6.3 gives OS_COMPARE_LOW, or
                // OS_COMPARE_LOW_LIMIT if it is marked stop. Entry 10.0 gives OS_COMPARE_MATCH.
                if (item.OSMajor > osMajor)
                {
                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                    continue;
                }

                if (item.OSMajor < osMajor)
                {
                    if (item.IsStopOS)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW_LIMIT);
                        continue;
                    }

                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW);
                    continue;
                }

                // Minor versions are compared only when the major versions are equal.
                if (item.OSMinor > osMinor)
                {
                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_HIGH);
                    continue;
                }

                if (item.OSMinor < osMinor)
                {
                    if (item.IsStopOS)
                    {
                        oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW_LIMIT);
                        continue;
                    }

                    oSCompareResults.Add(OSCompareResult.OS_COMPARE_LOW);
                    continue;
                }

                // Major and minor are equal here, so the entry counts as a match whatever its
                // build was.
                oSCompareResults.Add(OSCompareResult.OS_COMPARE_MATCH);
            }
        }

        /// <summary>
        /// アーキテクチャーが一致するか比較します
        /// </summary>
        /// <param name="archInfo">サポート対象のアーキテクチャー</param>
        /// <returns>一致または非一致</returns>
        private static bool IsMatchArchitecture(int archInfo)
        {
            // Architecture code 1 matches only a 64-bit OS and 0 only a 32-bit OS; the bitness of
            // the process itself is not considered.
            if ((archInfo == 1) && Environment.Is64BitOperatingSystem)
            {
                return true;
            }
            else if ((archInfo == 0) && !Environment.Is64BitOperatingSystem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// OSバージョンの機種との照合結果から、該当OSかどうかを取得します
        /// </summary>
        /// <param name="oSInfoListForCheck">OSバージョンの機種との照合結果</param>
        /// <returns>対応OSならtrue、対応OSでないならfalse</returns>
        private bool IsSupportOS(List<OSCompareResult> oSInfoListForCheck)
        {
            if (oSInfoListForCheck == null)
            {
                throw new ArgumentNullException(nameof(oSInfoListForCheck));
            }

            // No results means unsupported, for example when every entry was dropped or was for
            // the other bitness.
            if (oSInfoListForCheck.Count == 0)
            {
                return false;
            }

            // Results are weighed by priority, not by their order in the list: any MATCH accepts,
            // then any LOW_LIMIT rejects, then any LOW_SP accepts, then any HIGH rejects, and
            // whatever is left accepts. So [HIGH, LOW] is false, [LOW] is true, [LOW, LOW_LIMIT]
            // is false and [MATCH, LOW_LIMIT] is true.
            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_MATCH))
            {
                return true;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_LOW_LIMIT))
            {
                return false;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_LOW_SP))
            {
                return true;
            }

            if (IsExistsOSResult(oSInfoListForCheck, OSCompareResult.OS_COMPARE_HIGH))
            {
                return false;
            }

            // With the results GetCoverOSCheckResult produces, only OS_COMPARE_LOW entries get
            // here: the running OS is newer than every listed one, and that is accepted.
            return true;
        }

        /// <summary>
        /// 指定されたOSバージョンの機種との照合結果と一致する結果が格納されているかどうかを調べます
        /// </summary>
        /// <param name="oSInfoListForCheck">OSバージョンの機種との照合結果</param>
        /// <param name="oSCompareResult">指定されたOSバージョンの機種との照合結果</param>
        /// <returns>一致するものがあればtrue、なければfalse</returns>
        private static bool IsExistsOSResult(List<OSCompareResult> oSInfoListForCheck, OSCompareResult oSCompareResult)
        {
            // A linear scan that stops at the first equal value.
            foreach (OSCompareResult item in oSInfoListForCheck)
            {
                if (item == oSCompareResult)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
