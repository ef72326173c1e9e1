/*
 * Collects one string per ALM tag by calling each getter in the supplied dictionary and builds an
 * Application XML element from the results. The element has a Name attribute and one child element
 * per tag. CollectAndSendAlm always collects, but it sends only when IsAgreeSendALM is true.
 * Sending passes the unindented XML to a native-library wrapper, which loads the DLL at the path
 * given to SetDllPath, writes the data under AlmFileName and frees the library. If SetDllPath was
 * never called, or the path is blank or missing, IjplmLibWrapper.CreateInstance returns null and
 * nothing is written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

using Selnevel.IJ.Common.Utility;

namespace EvleBex.WPF.CrossModel.Alm
{
    /// <summary>
    /// ALM送信の親クラス
    /// </summary>
    public class AlmHandler : Selnevel.IJ.Common.Utility.ICrossModel.IAlmHandler
    {
        #region Field

        /// <summary>
        /// 取得するALMタグの定義
        /// </summary>
        private readonly IReadOnlyDictionary<string, Func<string>> almTagActionDictionary;

        /// <summary>
        /// ALM dll へのパス
        /// </summary>
        private string dllPath = string.Empty;

        #endregion Field

        #region Property

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public string AppName { get; }

        /// <summary>
        /// ALMファイル名（拡張子なし）
        /// </summary>
        public string AlmFileName { get; }

        /// <summary>
        /// ALM送信同意の可否
        /// </summary>
        public bool IsAgreeSendALM { get; set; }

        #endregion Property

        #region Constractor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appID">アプリケーションID。空白は不可。</param>
        /// <param name="almTagActionDictionary">ALMタグ名Keyで取得処理をValueにしたDictionary。null不可。</param>
        public AlmHandler(string appID, IReadOnlyDictionary<string, Func<string>> almTagActionDictionary)
        {
            if (string.IsNullOrWhiteSpace(appID))
            {
                throw new ArgumentException($"'{nameof(appID)}' を null または空白にすることはできません", nameof(appID));
            }

            this.almTagActionDictionary = almTagActionDictionary ?? throw new ArgumentNullException(nameof(almTagActionDictionary));

            this.AppName = appID;
            // The name is fixed once, at construction, so every send from this instance reuses it.
            // For appID "App" it is "App_" followed by ten digits: year, month, day, 24-hour hour
            // and minute.
            this.AlmFileName = this.AppName + DateTime.Now.ToString("_yyMMddHHmm", CultureInfo.CurrentCulture);
        }

        #endregion Constractor

        #region Method

        /// <summary>
        /// ALM送信に必要なソフトウェア利用状態の登録API（WriteAppInfoW）の DLL Path を指定
        /// </summary>
        /// <param name="dllPath">参照される DLL Path</param>
        public void SetDllPath(string dllPath)
        {
            // No check is made here; a blank or nonexistent path is only caught later by
            // IjplmLibWrapper.CreateInstance, which then yields no wrapper.
            this.dllPath = dllPath;
        }

        /// <summary>
        /// ALM送信同意について設定
        /// </summary>
        /// <param name="isAgreeSendALM">送信同意フラグ</param>
        public void SetIsAgreeSendALM(bool isAgreeSendALM)
        {
            this.IsAgreeSendALM = isAgreeSendALM;
        }

        /// <summary>
        /// ALMタグのデータを全て取得し、送信
        /// </summary>
        public virtual void CollectAndSendAlm()
        {
            // Collection runs even without consent, so every tag getter is still invoked; only the
            // send below depends on the flag.
            var almXml = this.CollectAndConvertAlm();
            if (this.IsAgreeSendALM)
            {
                this.SendAlmToIJPLM(almXml?.ToString(SaveOptions.DisableFormatting));
            }
        }

        /// <summary>
        /// ALMタグのデータを全て取得
        /// </summary>
        /// <returns>ALMタグのデータのDictionary</returns>
        internal Dictionary<string, string> CollectAlm()
        {
            Dictionary<string, string> alm = new Dictionary<string, string>();

            // Keys come from a dictionary, so Add cannot meet a duplicate. An exception thrown by
            // any getter escapes and aborts the whole collection.
            foreach (var almTagAction in this.almTagActionDictionary)
            {
                alm.Add(almTagAction.Key, almTagAction.Value.Invoke());
            }

            return alm;
        }

        /// <summary>
        /// ALMタグのデータのDictionaryをXMLへ変換
        /// </summary>
        /// <param name="almDataDictionary">ALMタグのデータのDictionary</param>
        /// <returns>ALMタグのデータのXML</returns>
        internal XElement ConvertAlmDataToXml(Dictionary<string, string> almDataDictionary)
        {
            if (almDataDictionary == null)
            {
                throw new ArgumentNullException($@"{nameof(almDataDictionary)}");
            }

            // ここは変更不可
            const string xmlAppGroupName = @"Application";

            // The result has the form <Application Name="AppName"> with one child per tag.
            var xmlApplication = new XElement(xmlAppGroupName, new XAttribute(@"Name", this.AppName));

            foreach (KeyValuePair<string, string> xmlTagPair in almDataDictionary)
            {
                // Each key becomes an element name, so a key that is not a valid XML name makes
                // XElement throw. A getter that returned null produces an empty element.
                xmlApplication.Add(new XElement(xmlTagPair.Key, xmlTagPair.Value));
            }

            return xmlApplication;
        }

        /// <summary>
        /// IJPLMStandAloneへ送信
        /// </summary>
        /// <param name="xmlFormatString">送信するデータのXML形式の文字列</param>
        internal void SendAlmToIJPLM(string xmlFormatString)
        {
            if (string.IsNullOrWhiteSpace(xmlFormatString))
            {
                throw new ArgumentException($"'{nameof(xmlFormatString)}' を null または空白にすることはできません", nameof(xmlFormatString));
            }

            // The result may be null when CreateInstance rejected the name or DLL path. The
            // null-conditional call below then skips loading and writing entirely.
            var ijplmLib = LoggerFactory.CreateAutoLogger<IjplmLibWrapper>(IjplmLibWrapper.CreateInstance(this.AppName, this.dllPath));

            // The comparison with true is needed because the null-conditional call gives a
            // nullable bool. The write and the free happen only after a successful load.
            if (ijplmLib?.LoadIJPLMLib() == true)
            {
                ijplmLib.WriteAppInfo(this.AlmFileName, xmlFormatString);
                ijplmLib.FreeIJPLMLib();
            }
        }

        /// <summary>
        /// ALMタグのデータを全て取得し、XML形式へ変換
        /// </summary>
        /// <returns>ALMタグのデータのXML</returns>
        internal XElement CollectAndConvertAlm()
        {
            Dictionary<string, string> alm = this.CollectAlm();

            XElement xmlData = this.ConvertAlmDataToXml(alm);

            return xmlData;
        }

        #endregion Method
    }
}
