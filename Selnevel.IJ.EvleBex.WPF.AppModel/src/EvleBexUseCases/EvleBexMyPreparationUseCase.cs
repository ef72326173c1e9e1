/*
 * Wraps an inner pre-use preparation use case, cast from a plain object and wrapped with an auto
 * logger, and adds the app-side steps around it. Firewall rule registration and removal are
 * tracked by a static flag that is shared by every instance in the process. Terminate removes a
 * registered rule first, then deletes the install registry entry, then runs the base cleanup.
 * Other methods choose which consent screen to show, save consent while passing the analytics
 * choice on, and install ESP after checking its stored download entry and minimum version.
 * Locale-based values (region, residence, language IDs) are worked out for the installer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;

using SetupViewModelConstants = Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.ViewModelConstants;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    /// <summary>
    ///     処理抽象UseCase(使用開始前準備)
    /// </summary>
    public sealed class EvleBexMyPreparationUseCase : AppUseCaseBase, IMSetupMyPreparationUseCase
    {
        /// <summary>
        ///     使用開始前準備UseCase
        /// </summary>
        private readonly IMyPreparationUseCase myPreparationUseCase;

        /// <summary>
        /// 解除済みフラグ
        /// </summary>
        private static bool IsUnblockedFirewall { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="useCase">UseCaseインターフェイス</param>
        public EvleBexMyPreparationUseCase(object useCase)
            : base(useCase)
        {
             // Same cast pattern as the other use cases. When it fails, the field stays null.
             if (UseCase is IMyPreparationUseCase myPreparationUseCaseInterface)
            {
                this.myPreparationUseCase = myPreparationUseCaseInterface.CreateAutoLogger();
            }
        }

        /// <summary>
        /// Order: firewall reset, then registry deletion, then base Terminate.
        /// </summary>
        public override void Terminate()
        {
            this.ResetFirewallUnblock();
            this.myPreparationUseCase.DeleteAppInstallRegistry();
            base.Terminate();
        }

        /// <summary>
        /// Firewall登録を行います
        /// </summary>
        public void RegisterFirewallUnblock()
        {
            // The flag is static, so after one successful registration later calls return at once.
            // A failed attempt leaves it false, so the next call tries again.
            if (IsUnblockedFirewall)
            {
                return;
            }

            // 設定する Firewall を記述した FW ファイル絶対パス
            string fireWalArgumentList = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), AppModelConstants.RegisterFireWallFileName);
            // The flag takes the inner register call's result, so it is true only after a reported
            // success.
            IsUnblockedFirewall = this.myPreparationUseCase.RegisterFirewallUnblock(fireWalArgumentList, AppModelConstants.RegisterFireWallAppName);
        }

        /// <summary>
        /// Firewallのルールを削除します
        /// </summary>
        public void ResetFirewallUnblock()
        {
            // Removal runs only if registration succeeded earlier in this process. The flag is
            // cleared only when removal succeeds, so a failed reset is tried again on the next
            // call.
            if (IsUnblockedFirewall)
            {
                // 設定する Firewall を記述した FW ファイル絶対パス
                string fireWalArgumentList = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), AppModelConstants.RegisterFireWallFileName);
                if (this.myPreparationUseCase.ResetFirewallUnblock(fireWalArgumentList, AppModelConstants.RegisterFireWallAppName))
                {
                    IsUnblockedFirewall = false;
                }
            }
        }

        /// <summary>
        /// EULAバージョンを保存
        /// </summary>
        /// <param name="path">保存先パス</param>
        public void SaveEULAVersion(string path)
        {
            this.myPreparationUseCase.SaveEULAVersion(path);
        }

        /// <summary>
        /// 送信情報表示種別取得
        /// </summary>
        /// <returns>送信情報表示種別</returns>
        public SendingInfoDetailsType GetShowSendingInformationDetailsType()
        {
            // A null or empty user country skips the screen before the inner use case is asked
            // anything.
            string userCountry = CrossModelHandler.GetUserLocaleCountryCode();

            if (string.IsNullOrEmpty(userCountry))
            {
                return SendingInfoDetailsType.Skip;
            }

            // The age screen takes priority. Only when it is not needed does the country decide:
            // exactly "CN" gives the Chinese policy, and any other country gives the general one.
            if (this.myPreparationUseCase.IsNeedShowSendingInformationDetails())
            {
                // 年齢確認画面が必要
                if (this.myPreparationUseCase.IsNeedAskAgeForSendingInformation(userCountry))
                {
                    return SendingInfoDetailsType.WithAge;
                }

                // 中国（プライバシーポリシー）
                if (userCountry.Equals("CN"))
                {
                    return SendingInfoDetailsType.PrivacyPolicyCn;
                }
                else
                {
                    // プライバシーポリシー（その他国）
                    return SendingInfoDetailsType.PrivacyPolicy;
                }
            }

            // 送信情報の説明がいらない国
            return SendingInfoDetailsType.Skip;
        }

        /// <summary>
        /// MSetupの送信情報の同意設定を保存する
        /// </summary>
        /// <param name="isAgreeService">サービス送信を同意するか</param>
        /// <param name="isAgreeAnalysis">アナライズ送信を同意するか</param>
        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            // The agreement is saved first, and then the analytics choice is passed to app
            // analytics.
            this.myPreparationUseCase.SaveSendingInformationAgreement(isAgreeService, isAgreeAnalysis);

            // アナライズの同意状態をアプリ分析に伝える
            SetAppAnalyzeSettings(isAgreeAnalysis);
        }

        /// <summary>
        /// 年齢確認画面の結果を保存する
        /// </summary>
        /// <param name="isAgree">16歳以上の同意あり：true、同意なし：false</param>
        public void SaveAskAgeResultForSendingInformation(bool isAgree)
        {
            this.myPreparationUseCase.SaveSendInfoAgreeAskAgeResult(isAgree);

            // Only a refusal changes analytics, turning it off. Agreement leaves the current
            // analytics setting as it is.
            if (!isAgree)
            {
                // 同意なしの場合はアナライズ送信を無効にする
                SetAppAnalyzeSettings(false);
            }
        }

        /// <summary>
        /// ESPインストール処理
        /// </summary>
        /// <returns>略下 ViewProcessResult.Success：正常終了</returns>
        public ViewProcessResult InstallESP()
        {
            // Each check below returns Error before InstallESP is reached. The installer is filled
            // and passed on only when all checks pass.
            IAppInstaller appInstaller = this.myPreparationUseCase.CreateAppInstallerInfo();
            if (appInstaller == null)
            {
                return ViewProcessResult.Error;
            }

            // Uses the first stored download entry whose AppID is the ESP ID.
            var filePathInfo = StorageFactory.GetSharedInstanceAsReadOnly<IAppDLFilePathInfo>().ListAllAsReadOnly()
                .Where(x => x.AppID == AppModelConstants.ESP_APPID).FirstOrDefault();
            if (filePathInfo == null)
            {
                // ESPが見つからない場合は異常終了させる
                return ViewProcessResult.Error;
            }

            // 利用可能なアプリであるかをバージョン比較で行う。
            if (!IsAvailableVersionApp(filePathInfo.AppVer, AppModelConstants.ESP_AVAILABLE_APPVER))
            {
                // The downloaded version is older than the required minimum, or one of the two
                // versions could not be parsed.
                return ViewProcessResult.Error;
            }

            appInstaller.AppID = AppModelConstants.ESP_APPID;
            // The installer runs setup.exe inside the ESP folder from the stored download entry.
            appInstaller.ExePath = Path.Combine(filePathInfo.AppFileFullPath, "setup.exe");
            // No printer is tied to this install, so the device ID and name stay empty.
            appInstaller.DeviceID = string.Empty;
            appInstaller.DeviceName = string.Empty;
            appInstaller.Region = GetRegion();
            appInstaller.Residence = GetResidence();
            // ExeLangID is parsed as a decimal LCID; uint.Parse throws on text that is not a
            // number. The primary ID is its low 10 bits. For example, 1033 (0x409) & 0x3FF gives
            // 9.
            if (uint.TryParse(PRIMARYLANGID(uint.Parse(CommonAppModelSettings.ExeLangID, CultureInfo.InvariantCulture)), out var val))
            {
                appInstaller.PrimaryLangID = val;
            }
            else
            {
                return ViewProcessResult.Error;
            }

            // The sub-language is looked up by the same LCID string and is 0 when there is no
            // usable entry.
            appInstaller.SubLangID = GetSubLangID(CommonAppModelSettings.ExeLangID);
            // Returns Success once the inner install call returns; no install result is checked.
            this.myPreparationUseCase.InstallESP(appInstaller);
            return ViewProcessResult.Success;
        }

        /// <summary>
        /// 送信情報の説明画面URLをブラウザで開く
        /// </summary>
        /// <param name="webManualType">遷移先</param>
        public void OpenWebViaBrowser(WebManualPrivacyPolicyType webManualType)
        {
            // 送信情報の説明画面URLを取得する
            string url = GetSendingInformationDetailsUrl(webManualType);

            // 取得したデフォルトURLをブラウザで開く
            this.myPreparationUseCase.OpenWebManual(url);
        }

        /// <summary>
        /// 送信情報の説明画面URL取得
        /// </summary>
        /// <returns>送信情報の説明画面URL</returns>
        private static string GetSendingInformationDetailsUrl(WebManualPrivacyPolicyType webManualType)
        {
            // Stays empty for enum values without a case. It is null when no send-details XML
            // entry is stored.
            string url = string.Empty;

            // 送信情報の説明の国別設定を記述したXMLファイルから、送信情報の説明画面URLを読みだす
            //  ・サービス送信の最新バージョン
            //  ・アナライズ送信の最新バージョン
            //  ・プライバシーポリシー　最新
            ISendDetailsXMLInfo sendDetailXMLInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();

            // Each browser type maps to one worldwide or China URL field of the stored XML entry.
            switch (webManualType)
            {
                case WebManualPrivacyPolicyType.ServiceDetail_WW_Browser:
                    url = sendDetailXMLInfo?.ServiceDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.ServiceDetail_CN_Browser:
                    url = sendDetailXMLInfo?.ServiceDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.AnalysisDetail_WW_Browser:
                    url = sendDetailXMLInfo?.AnalysisDetail_WW;
                    break;
                case WebManualPrivacyPolicyType.AnalysisDetail_CN_Browser:
                    url = sendDetailXMLInfo?.AnalysisDetail_CN;
                    break;
                case WebManualPrivacyPolicyType.PrivacyPolicy_WW_Browser:
                    url = sendDetailXMLInfo?.PrivacyPolisy_WW;
                    break;
                case WebManualPrivacyPolicyType.PrivacyPolicy_CN_Browser:
                    url = sendDetailXMLInfo?.PrivacyPolisy_CN;
                    break;
            }

            return url;
        }

        private static bool IsAvailableVersionApp(string downloadVer, string availableVer)
        {
            // Both versions must parse, or the app counts as unavailable.
            if (SplitAppVersion(downloadVer, out var appDlVerMajor, out var appDlVerMinor)
                && SplitAppVersion(availableVer, out var appAvailableVerMajor, out var appAvailableVerMinor))
            {
                // Majors are compared first, then minors; any third part is ignored. For example,
                // 4.0 vs 3.9 is true, 3.2.9 vs 3.2 is true, and 3.1 vs 3.2 is false.
                if (appDlVerMajor > appAvailableVerMajor)
                {
                    return true;
                }
                else if (appDlVerMajor == appAvailableVerMajor)
                {
                    if (appDlVerMinor >= appAvailableVerMinor)
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        private static bool SplitAppVersion(string version, out int verMajor, out int verMinor)
        {
            verMajor = 0;
            verMinor = 0;

            // A null version is rejected.
            List<string> vals = version?.Split(new char[] { '.' }).ToList();
            if (vals == null)
            {
                return false;
            }

            // 想定するバージョン表記(x.y or x.y.z)になっているか
            if (vals.Count != 2 && vals.Count != 3)
            {
                return false;
            }

            // Only the first two parts must be integers. A third part is accepted without being
            // checked.
            if (!int.TryParse(vals.ElementAtOrDefault(0), out verMajor) ||
                !int.TryParse(vals.ElementAtOrDefault(1), out verMinor))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// アナライズの同意状態をアプリ分析に伝える
        /// </summary>
        /// <param name="gaAgreeForEvleBex">MSetup用GAの同意状態</param>
        private static void SetAppAnalyzeSettings(bool gaAgreeForEvleBex)
        {
            CrossModelHandler.SetAppAnalyzeAgreement(gaAgreeForEvleBex);
        }
        
        /// <summary>
        /// 対象プリンタのデバイスID取得
        /// </summary>
        /// <returns>対象プリンタのデバイスID</returns>
        private static string GetDeviceID()
        {
            // Uses the first stored printer and returns an empty string when none is stored.
            IPrinter printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().FirstOrDefault();
            if (printerInfo == null)
            {
                return string.Empty;
            }

            return printerInfo.DeviceID;
        }

        /// <summary>
        /// アプリケーションサーベイ用 リージョン取得
        /// </summary>
        /// <returns>リージョン</returns>
        private static string GetRegion()
        {
            // 実行中の言語
            RegionInfo region = new RegionInfo(CultureInfo.CurrentCulture.Name);

            // 上記言語での国コードを返却
            return region.TwoLetterISORegionName;
        }

        /// <summary>
        /// アプリケーションサーベイ用 レジデンス取得
        /// </summary>
        /// <returns>レジデンス</returns>
        private static string GetResidence()
        {
            // 実行中の言語
            RegionInfo region = new RegionInfo(CultureInfo.CurrentCulture.Name);

            // 実行中の言語での 3文字の国コード
            var country = region.ThreeLetterISORegionName;

            // アメリカを初期値としてセット
            string swJudge = "america";

            // The whole collection is scanned, so the last matching key wins. With no match the
            // value stays "america".
            foreach (KeyValuePair<string, string> regidence in AppModelDictionaries.RegidenceDictionary)
            {
                // 国コードが一致した場合はその値をセットする
                if (regidence.Key == country)
                {
                    swJudge = regidence.Value;
                }
            }

            return swJudge;
        }

        /// <summary>
        /// アプリケーションサーベイ用 PRIMARYLANGID取得
        /// </summary>
        /// <param name="lcid">取得対象のLCID</param>
        /// <returns>PRIMARYLANGIDの文字列</returns>
        private static string PRIMARYLANGID(uint lcid)
        {
            // Keeps the low 10 bits of the LCID, the primary language, as a decimal string.
            return (lcid & 0x3FF).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// アプリケーションサーベイ用 SUBLANGID取得
        /// </summary>
        /// <param name="lcid">取得対象のLCID</param>
        /// <returns>SUBLANGIDの文字列</returns>
        private static uint GetSubLangID(string lcid)
        {
            uint subLangId = 0;
            // The key is the LCID string itself, as held in ExeLangID.
            if (AppModelDictionaries.AppInstallSubLangDictionary.TryGetValue(lcid, out string val))
            {
                // 数値に変換できる場合のみ設定する
                if (uint.TryParse(val, out var num))
                {
                    subLangId = num;
                }
            }

            return subLangId;
        }
    }
}
