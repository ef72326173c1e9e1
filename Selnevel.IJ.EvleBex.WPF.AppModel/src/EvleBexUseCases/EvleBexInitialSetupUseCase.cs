/*
 * Wraps an inner initial-setup use case, received as a plain object, and exposes it to the view
 * layer. The constructor casts that object, wraps it with an auto logger, initializes it with two
 * handlers and subscribes to its property and collection change events. Most public methods
 * forward to that wrapped instance, so they rely on the cast having succeeded. Changes in the
 * inner use case are copied into this class's own bindable properties (scene data, ink color
 * count) and into a status collection that holds only the newest parameter status. A failed
 * download sends one analytics event per failure entry, and some values (content folder, device
 * ID, step list) are read straight from shared storage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    /// <summary>
    ///     処理抽象UseCase(初期設定)
    /// </summary>
    public sealed class EvleBexInitialSetupUseCase : AppUseCaseBase, IMSetupInitialSetupUseCase, INotifyPropertyChanged
    {
        /// <summary>
        ///     初期設定UseCase
        /// </summary>
        private readonly IInitialSetupUseCase initialSetupUseCase;

        /// <summary>
        /// 申し込みステータス情報
        /// </summary>
        public IUsageInfo SubScriptionStatus { get; } = new UsageInfo(nameof(SubScriptionStatus));

        /// <summary>
        ///     smartGS取得失敗情報Dictionary
        /// </summary>
        public Dictionary<string, uint> SmartGsDlFailDictionary => initialSetupUseCase.SmartGsDlFailDictionary;

        /// <summary>
        /// smartGSパラメータ通知情報(プリンタからのパラメータ受信によるステータス表示用)
        /// </summary>
        public ObservableCollection<ISmartGSParamStatus> SmartGsStatusInfo { get; } = new ObservableCollection<ISmartGSParamStatus>();

        /// <summary>
        /// SmartGSシーンデータ
        /// </summary>
        private ISmartGSScenesData scenesData = new SmartGSScenesData(null);

        /// <summary>
        /// 代表コンテンツディレクトリパス
        /// </summary>
        public string SmartGSContentsDirectory
        {
            get
            {
                // Reads every stored path info from shared storage. The last entry supplies the
                // folder, and both a null list and an empty list give null.
                ReadOnlyCollection<ISmartGSFilePathInfo> smartGsFilePathInfos = StorageFactory.GetSharedInstanceAsReadOnly<ISmartGSFilePathInfo>()
                    .ListAllAsReadOnly();
                if (null == smartGsFilePathInfos)
                {
                    return null;
                }

                return smartGsFilePathInfos.LastOrDefault()?.SmartGSFolderPath;
            }
        }

        /// <summary>
        /// インク種別数
        /// </summary>
        private int inkColorCount;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="useCase">UseCaseインターフェイス</param>
        public EvleBexInitialSetupUseCase(object useCase)
            : base(useCase)
        {
            // Wiring only happens when the base-held object implements the interface. Otherwise
            // the field stays null, and the forwarding members below depend on it.
            if (UseCase is IInitialSetupUseCase initialSetupUseCaseInterface)
            {
                // The logger-wrapped instance is the one that gets initialized and subscribed, so
                // every later call goes through it.
                this.initialSetupUseCase = initialSetupUseCaseInterface.CreateAutoLogger();
                this.initialSetupUseCase.Initialize(new EvleBexDLSrcDstMakeHandler(), new EvleBexGetApplicationUniqueInfoHandler());
                // Each Add on the inner status collection rebuilds SmartGsStatusInfo through
                // ParamReciveFromPringerInfo_CollectionChanged.
                this.initialSetupUseCase.SmartGsStatusInfo.CollectionChanged += this.ParamReciveFromPringerInfo_CollectionChanged;
                // Changes to ScenesDataInfo and InkColorDataInfo in the inner use case are copied
                // into this object's own bindable properties.
                this.initialSetupUseCase.PropertyChanged += this.InitialSetupUseCase_PropertyChanged;
            }
        }

        /// <summary>
        /// The two bindable setters pass this event to BindingHelper.SetProperty. Nothing else in
        /// this class references it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///   SmartGSシーンデータ
        /// </summary>
        public ISmartGSScenesData ScenesDataInfo
        {
            get
            {
                return this.scenesData;
            }
            set
            {
                // The name string given here must match the property name, or bound views listen
                // for a different property.
                BindingHelper.SetProperty(ref this.scenesData, value, this.PropertyChanged, this, "ScenesDataInfo");
            }
        }

        /// <summary>
        /// インク種別数
        /// </summary>
        public int InkColorCount
        {
            get
            {
                return this.inkColorCount;
            }
            set
            {
                BindingHelper.SetProperty(ref this.inkColorCount, value, this.PropertyChanged, this, "InkColorCount");
            }
        }

        /// <summary>
        /// SmartGS取得/apk配置処理
        /// </summary>
        /// <returns>SmartGS取得結果</returns>
        public ViewProcessResult ExecuteSmartGSDLProcess()
        {
            // 言語コード(EN,FR,ESなど)を初期設定UseCaseに渡す
            string language;
            string tempLanguage;
            // ExeLangID is the key into the correspondence dictionary. Any key that is not found
            // falls back to "EN".
            if (CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out tempLanguage))
            {
                language = tempLanguage;
            }
            else
            {
                language = "EN";
            }

            // SmartGSの取得/設置
            DownloadSetupResult result = this.initialSetupUseCase.ExecuteSmartGSDLProcess(language);
            // Only a Failure result sends analytics, using the failure details gathered by the
            // inner use case.
            if (result == DownloadSetupResult.Failure)
            {
                this.SendAppAnalyzeDlFailEvent(this.SmartGsDlFailDictionary);
            }

            // For example, Failure sends events and then returns Error. Any other result that is
            // not Success returns Error without events.
            if (result != DownloadSetupResult.Success)
            {
                return ViewProcessResult.Error;
            }

            return ViewProcessResult.Success;
        }

        /// <summary>
        /// ユーザに通知が必要なデバイスエラーかを確認する
        /// </summary>
        /// <param name="isSkipNotifyError">異常デバイス無し判定の可否（一定時間待っても問題が続く場合は、細かい事には目をつぶって先に進める場合のオプション）</param>
        /// <returns>ユーザに通知が必要なデバイスエラーか</returns>
        public bool IsNotifyDeviceError(bool isSkipNotifyError)
        {
            return this.initialSetupUseCase.IsNotifyDeviceError(isSkipNotifyError);
        }

        /// <summary>
        /// デバイスに構成されているエラーコードを取得する
        /// </summary>
        /// <returns>エラーコード</returns>
        public string GetCurrentSupportCode()
        {
            return this.initialSetupUseCase.GetCurrentSupportCode();
        }

        /// <summary>
        /// バーコード(PDR)を取得する
        /// </summary>
        /// <returns>バーコード(PDR)</returns>
        public string GetPDR()
        {
            return this.initialSetupUseCase.GetPDR();
        }

        /// <summary>
        /// プリンタボタンクリック通知
        /// </summary>
        /// <param name="printerStatusName">プリンタステータス名</param>
        /// <param name="currentSupportCode">処理中のサポートコード</param>
        /// <param name="sendData">POSTするデータ</param>
        public void ButtonClick(string printerStatusName, string currentSupportCode, string sendData)
        {
            this.initialSetupUseCase.ButtonClick(printerStatusName, currentSupportCode, sendData);
        }

        /// <summary>
        /// SmartGSを実行するかを示す値を取得する。
        /// </summary>
        /// <returns>SmartGSを実行するかを示す値</returns>
        public bool IsDoSmartGS()
        {
            return this.initialSetupUseCase.IsDoSmartGS();
        }
           
        /// <summary>
        /// プリンタへのSmartGSパラメータ送信通知
        /// </summary>
        /// <param name="printerStatusName">プリンタステータス名</param>
        /// <param name="currentSupportCode">処理中のサポートコード</param>
        /// <param name="sendPropertyString">POSTするデータ</param>
        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            this.initialSetupUseCase.SendProperty(printerStatusName, currentSupportCode, sendPropertyString);
        }

        /// <summary>
        /// SmartGSコンテンツ起動処理
        /// </summary>
        /// <returns>略下 ViewProcessResult.Success：正常終了</returns>
        public ViewProcessResult StartSmartGS()
        {
            // Always reports Success. Nothing returned by the inner start call is checked.
            this.initialSetupUseCase.StartSmartGS();
            return ViewProcessResult.Success;
        }

        /// <summary>
        /// SmartGSのポーリングを停止します。
        /// </summary>
        public void StopPoling()
        {
            // Polling is stopped through the inner StopSmartGS.
            this.initialSetupUseCase.StopSmartGS();
        }

        /// <summary>
        /// ヘッドアラインメントガイドを表示するか
        /// </summary>
        /// <returns>表示するか</returns>
        public bool IsShowHeadAlignmentGuide()
        {
            // Only the first stored latest-XML entry is consulted. With no entry the guide is not
            // shown.
            ILatestXMLInfo rtXMLInfo = StorageFactory.GetSharedInstanceAsReadOnly<ILatestXMLInfo>().ListAllAsReadOnly().FirstOrDefault();
            if (rtXMLInfo == null)
            {
                return false;
            }

            IMSetupInfo ms = rtXMLInfo.EvleBexInfo;
            if (ms != null)
            {
                // The first step numbered "1009" decides the result, and any later step with the
                // same number is ignored. Without such a step, or without EvleBexInfo, the answer
                // is false.
                foreach (IStepInfo si in ms.StepList)
                {
                    if (si.StepNumber == "1009")
                    {
                        // Ordinal string comparison: only the exact parameter "HEADALIGN_TYPE1"
                        // gives true.
                        return si.Parameter == "HEADALIGN_TYPE1";
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ROMDATAの自動更新要否を調査する
        /// </summary>
        /// <returns>true：必要／false：不要</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "コア側の都合により型指定")]
        public bool IsNeedSettingAutoRomUpdate()
        {
            return this.initialSetupUseCase.IsNeedSettingAutoRomUpdate() == true;
        }

        /// <summary>
        /// Rom自動更新設定の切り替え
        /// </summary>
        /// <param name="isEnable">有効/無効</param>
        public void SetAutoRomUpdate(bool isEnable)
        {
            this.initialSetupUseCase.SetAutoRomUpdate(isEnable);
        }

        /// <summary>
        /// サブスクリプションサービス有効化の要否を調査する
        /// </summary>
        /// <returns>true：必要／false：不要</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "コア側の都合により型指定")]
        public bool IsNeedSubScriptionActivate()
        {
            // The inner result can be null, as GetAndValidateSubScriptionStatus shows. Comparing
            // with true turns both null and false into false.
            return this.initialSetupUseCase.IsNeedSubScriptionActivate() == true;
        }

        /// <summary>
        /// プリンタ初期設定状況を取得する。
        /// </summary>
        /// <returns>プリンタ初期設定済み判定結果。</returns>
        public bool? IsPrinterInitialSetup()
        {
            // The nullable result passes through unchanged, so callers must handle null as "not
            // known".
            return this.initialSetupUseCase.IsPrinterInitialSetup();
        }

        /// <summary>
        /// プリンタ仕様を取得する。
        /// </summary>
        /// <returns>プリンタ仕様。</returns>
        public bool GetPrinterCapability()
        {
            return this.initialSetupUseCase.GetDeviceServiceCapability();
        }

        /// <summary>
        ///  対象プリンタがアプリケーションスマートGS対応しているか
        /// </summary>
        /// <returns>アプリケーションスマートGS対応しているか</returns>
        public bool? IsSupportAppSmartGS()
        {
            // Gives null when no target printer is set, which keeps "unknown" apart from "not
            // supported".
            return this.initialSetupUseCase.TargetPrinter?.IsSupportAppSmartGS;
        }

        /// <summary>
        ///  対象プリンタがサブスクリプションサービスに対応しているか
        /// </summary>
        /// <returns>サブスクリプションサービスに対応しているか</returns>
        public bool IsSupportSubScription()
        {
            // A missing target printer or a null flag counts as not supported.
            return this.initialSetupUseCase.TargetPrinter?.IsSupportSubscription == true;
        }

        /// <summary>
        ///  対象プリンタがロム自動更新に対応しているか
        /// </summary>
        ///  <returns>ロム自動更新に対応しているか</returns>
        public bool IsSupportAutoRomUpdate()
        {
            return this.initialSetupUseCase.TargetPrinter?.IsSupportAutoRomUpdate == true;
        }

        /// <summary>
        /// WEBマニュアルをブラウザで開く
        /// </summary>
        /// <param name="webManualType">WEBマニュアルの種別</param>
        /// <param name="isNeedDeviceID">デバイスIDを付加する場合はtrue、デバイスIDを必要としない場合はfalse</param>
        public void OpenWebViaBrowser(WebManualType webManualType, bool isNeedDeviceID = true)
        {
            string webManualUrl;
            // The device ID comes from GetDeviceID. It is an empty string when no printer is
            // stored.
            if (isNeedDeviceID)
            {
                webManualUrl = EvleBexWebManualProcessor.CreateWebManualUrl(webManualType, this.GetDeviceID());
            }
            else
            {
                webManualUrl = EvleBexWebManualProcessor.CreateWebManualUrl(webManualType);
            }

            this.initialSetupUseCase.OpenWebManual(webManualUrl);
        }

        /// <summary>
        /// WEBマニュアルをブラウザで開く
        /// </summary>
        /// <param name="webManualType">WEBマニュアルの種別</param>
        /// <param name="pdr">PDR</param>
        /// <param name="err">ERR</param>
        public void OpenWebViaBrowser(WebManualType webManualType, string pdr, string err)
        {
            // The device ID is always added here, together with the PDR and error values.
            string webManualUrl = EvleBexWebManualProcessor.CreateWebManualUrl(webManualType, this.GetDeviceID(), pdr, err);
            this.initialSetupUseCase.OpenWebManual(webManualUrl);
        }

        /// <summary>
        /// サブスクリプションの状態を取得し、検証を行う。
        /// </summary>
        /// <returns>サブスクリプションの状態</returns>
        public SubScriptionState GetAndValidateSubScriptionStatus()
        {
            // Decision table: a missing printer or null flag gives UNKNOWN, and false gives
            // NONE_SUPPORT_SUBSCRIPTION. For true, the activation query decides: null gives
            // UNKNOWN_ACTIVATE, false gives NO_ACTIVATE, and true gives TARGET.
            var isSupportSubScription = this.initialSetupUseCase.TargetPrinter?.IsSupportSubscription;
            SubScriptionState state = SubScriptionState.NONE;
            if (isSupportSubScription == null)
            {
                state = SubScriptionState.UNKNOWN;
            }

            if (isSupportSubScription != null && isSupportSubScription == false)
            {
                state = SubScriptionState.NONE_SUPPORT_SUBSCRIPTION;
            }

            if (isSupportSubScription != null && isSupportSubScription == true)
            {
                // The activation query runs only when the printer reports support.
                var isNeedSubscription = this.initialSetupUseCase.IsNeedSubScriptionActivate();
                if (isNeedSubscription == null)
                {
                    state = SubScriptionState.UNKNOWN_ACTIVATE;
                }
                else if (isNeedSubscription != null && isNeedSubscription == false)
                {
                    state = SubScriptionState.NO_ACTIVATE;
                }
                else
                {
                    state = SubScriptionState.TARGET;
                }
            }

            // The state is published to SubScriptionStatus before returning, so bound views and
            // the caller see the same value.
            this.SubScriptionStatus.UpdateByValue(state);
            return state;
        }

        /// <summary>
        /// Uses the last stored printer and returns an empty string when none is stored. The
        /// preparation use case's GetDeviceID uses the first one instead.
        /// </summary>
        private string GetDeviceID()
        {
            var deviceID = string.Empty;
            var printerInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().ListAllAsReadOnly().LastOrDefault();
            if (printerInfo != null)
            {
                deviceID = printerInfo.DeviceID;
            }

            return deviceID;
        }

        /// <summary>
        /// UseCase側のプロパティ変更通知イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">プロパティ変更通知イベントの引数</param>
        private void InitialSetupUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are handled, and any other change is ignored. Each
            // time, the scene data is wrapped in a new SmartGSScenesData before it is assigned.
            if (e.PropertyName == "ScenesDataInfo")
            {
                this.ScenesDataInfo = new SmartGSScenesData(this.initialSetupUseCase.ScenesDataInfo);
            }
            else if (e.PropertyName == "InkColorDataInfo")
            {
                // A null ink color list sets the count to 0.
                this.InkColorCount = this.initialSetupUseCase.InkColorDataInfo?.Count ?? 0;
            }
        }

        /// <summary>
        /// プリンタからのパラメータを受信した時のイベントリスナー
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">パラメータ変更情報</param>
        private void ParamReciveFromPringerInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions are handled. Remove, Replace and Reset leave SmartGsStatusInfo
            // unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object newItem in e.NewItems)
                {
                    // Added items that are not IParamSmartGsStatus are skipped.
                    var logicStatus = newItem as IParamSmartGsStatus;
                    if (logicStatus != null)
                    {
                        // 対象として扱っていなかったパラメータ情報は削除していく。
                        this.SmartGsStatusInfo.Clear();

                        // Because of the Clear above, the collection holds at most one item. If an
                        // Add carries several matching items, the last one remains. Each entry is
                        // built with the inner use case's current ink color and ink status data.
                        this.SmartGsStatusInfo.Add(new SmarrGSParamStatus(logicStatus, this.initialSetupUseCase.InkColorDataInfo, this.initialSetupUseCase.InkStatusDataInfo));
                    }
                }
            }
        }

        /// <summary>
        /// smartgs修得失敗時にアプリ分析のイベントを送信するメソッド
        /// </summary>
        /// <param name="dlFailDictionary">取得失敗した詳細のリスト</param>
        private void SendAppAnalyzeDlFailEvent(Dictionary<string, uint> dlFailDictionary)
        {
            // A null dictionary sends no events.
            if (dlFailDictionary == null)
            {
                return;
            }

            for (int i = 0; i < dlFailDictionary.Count; i++)
            {
                Dictionary<string, object> paramDictionary = new Dictionary<string, object>();
                // Pairs are read by position from a list of the dictionary's entries. The key
                // becomes the detail text and the numeric value becomes the result code.
                string message = dlFailDictionary.ToList()[i].Key;
                string code = dlFailDictionary.ToList()[i].Value.ToString();

                // Keyが空の場合のハンドリング
                if (string.IsNullOrEmpty(message))
                {
                    continue;
                }

                // Long details are cut to their first 100 characters. For example, a 150-character
                // key sends only its first 100.
                if (message.Length > 100)
                {
                    message = message.Substring(0, 100);
                }

                // 詳細をディクショナリに追加
                paramDictionary.Add(ViewModelConstants.EventParam_detail, message);

                // リザルトをディクショナリに追加
                if (code?.Length == 3)
                {
                    // The result is added only for three-digit codes. For example, 404 is sent,
                    // while 5 or 1000 is left out, and the detail is still sent.
                    paramDictionary.Add(ViewModelConstants.EventParam_result, code);
                }

                // アナライズイベントを送信
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_download_failed, paramDictionary);
            }
        }
    }
}
