/*
 * Extends AlmHandler with a send mode and an optional log directory that receives a readable XML
 * copy of the collected data. The constructor validates both and starts a background loop. While
 * the monitoring flag is set, the loop regenerates that copy whenever its file is missing.
 * CollectAndSendAlm clears the flag under the shared lock, produces the final copy, and sends
 * according to the mode. In the two file modes it then moves an .ALM file named after AlmFileName
 * from the shared application-data folder into the log directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;

using Selnevel.IJ.Common.Utility;

namespace EvleBex.WPF.CrossModel.Alm
{
    /// <summary>
    /// Debug用ALM送信の親クラス
    /// </summary>
    public class DebugAlmHandler : AlmHandler
    {
        #region Field

        /// <summary>
        /// ログファイルディレクトリへのパス
        /// </summary>
        private readonly string logFileDirectoryPath;

        /// <summary>
        /// 送信方法区分
        /// </summary>
        private readonly string almMode;

        /// <summary>
        /// 監視実行を制御するフラグ。
        /// </summary>
        private volatile bool isMonitoring = true;

        /// <summary>
        /// 監視処理と最終収集を排他するためのロック。
        /// </summary>
        private readonly object monitorLock = new object();

        #endregion Of Property

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appID">アプリケーションID。空白は不可。</param>
        /// <param name="almTagActionDictionary">ALMタグ名Keyで取得処理をValueにしたDictionary。null不可。</param>
        /// <param name="logFileDirectoryPath">ログディレクトリパス。空白可。</param>
        /// <param name="almMode">送信方法区分。EvleBex.WPF.CrossModel.Alm.Resources.AlmConstants内の定数を設定。</param>
        public DebugAlmHandler(string appID, IReadOnlyDictionary<string, Func<string>> almTagActionDictionary, string logFileDirectoryPath, string almMode)
            : base(appID, almTagActionDictionary)
        {
            // The given directory must already exist; only the "ALM" subfolder under it is
            // created. In every other case the field stays null, and CollectAlmAndOutputLog then
            // writes no files.
            if (!string.IsNullOrEmpty(logFileDirectoryPath) && Directory.Exists(logFileDirectoryPath))
            {
                this.logFileDirectoryPath = Directory.CreateDirectory(Path.Combine(logFileDirectoryPath, "ALM")).FullName;
            }
            else
            {
                this.logFileDirectoryPath = null;
            }

            // Any other value, including null, falls back to DEFAULT.
            if ((almMode == Properties.AlmConstants.ALMMODE_DEFAULT) ||
                (almMode == Properties.AlmConstants.ALMMODE_FILE) ||
                (almMode == Properties.AlmConstants.ALMMODE_FILE_FORCE) ||
                (almMode == Properties.AlmConstants.ALMMODE_NONE))
            {
                this.almMode = almMode;
            }
            else
            {
                this.almMode = Properties.AlmConstants.ALMMODE_DEFAULT;
            }

            // The loop starts as soon as the object is built, before the caller can set the DLL
            // path or consent. The task is discarded, so its result and any exception are not
            // observed here.
            _ = Task.Run(() =>
            {
                this.StartLogFileMonitoring();
            });
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// ALMタグのデータを全て取得し、送信
        /// </summary>
        public override void CollectAndSendAlm()
        {
            // Clearing the flag first stops the background loop from rewriting the clone while the
            // final record is produced. The loop checks the flag under the same lock, so no
            // collection runs alongside this one.
            XElement almXml;
            lock (this.monitorLock)
            {
                this.isMonitoring = false;
                almXml = this.CollectAlmAndOutputLog();
            }

            // DEFAULT and FILE send only with consent; FILE_FORCE sends regardless of consent;
            // NONE sends nothing.
            if (this.almMode == Properties.AlmConstants.ALMMODE_DEFAULT)
            {
                if (this.IsAgreeSendALM)
                {
                    this.SendAlmToIJPLM(almXml?.ToString(SaveOptions.DisableFormatting));
                }
            }
            else if (this.almMode == Properties.AlmConstants.ALMMODE_FILE)
            {
                if (this.IsAgreeSendALM)
                {
                    this.SendAlmToIJPLM(almXml?.ToString(SaveOptions.DisableFormatting));
                }
            }
            else if (this.almMode == Properties.AlmConstants.ALMMODE_FILE_FORCE)
            {
                this.SendAlmToIJPLM(almXml?.ToString(SaveOptions.DisableFormatting));
            }

            if ((this.almMode == Properties.AlmConstants.ALMMODE_FILE) || (this.almMode == Properties.AlmConstants.ALMMODE_FILE_FORCE))
            {
                try
                {
                    // CommonApplicationData is the machine-wide data folder, so this looks for
                    // SelnevelIJPLM\<AlmFileName>.ALM there.
                    string ijplmLibAlmFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"SelnevelIJPLM", this.AlmFileName + ".ALM");
                    string eigengoFileName = Path.Combine(this.logFileDirectoryPath, this.AlmFileName + ".ALM");
                    if (File.Exists(ijplmLibAlmFileName))
                    {
                        // File.Move throws if the destination already exists. That exception, and
                        // the one Path.Combine raises when no log directory was set, are both
                        // caught and traced below.
                        File.Move(ijplmLibAlmFileName, eigengoFileName);
                    }
                }
                catch (Exception ex)
                {
                    CrossModelHandler.TraceLog(ex.Message, nameof(this.CollectAndSendAlm));
                }
            }
        }

        /// <summary>
        /// ALM送信情報のClone版ファイルを保存
        /// </summary>
        /// <param name="xmlFormatString">送信するデータのXML形式の文字列</param>
        private void SaveAlmFileClone(string xmlFormatString)
        {
            if (string.IsNullOrWhiteSpace(xmlFormatString))
            {
                throw new ArgumentException($"'{nameof(xmlFormatString)}' を null または空白にすることはできません", nameof(xmlFormatString));
            }

            // The name matches the one the monitoring loop checks, so writing this file stops the
            // loop from recollecting until the file disappears.
            string cloneFilePath = this.logFileDirectoryPath + @"\" + this.AlmFileName + ".xml";

            try
            {
                File.WriteAllText(cloneFilePath, xmlFormatString);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "File.WriteAllText Exception : {0} ", ex.Message), nameof(this.SaveAlmFileClone));
            }
        }

        /// <summary>
        /// 印刷開始前に既に出力されているALMのログファイルを削除
        /// </summary>
        private void DeleteAlmLogFiles()
        {
            // The pattern matches every file in the log folder whose name starts with the
            // application name, including earlier clones and moved .ALM files. Files that cannot
            // be deleted are silently left in place.
            string[] getFiles = Directory.GetFiles(this.logFileDirectoryPath, this.AppName + "*.*");

            foreach (string filePath in getFiles)
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                    // 問題ない為、何もエラーログに記載する必要がない。
                }
            }
        }

        /// <summary>
        /// ALMタグのデータを全て取得し、ファイル出力してXML形式へ変換
        /// </summary>
        /// <returns>ALMタグのデータのXML</returns>
        private XElement CollectAlmAndOutputLog()
        {
            XElement almXml = this.CollectAndConvertAlm();

            if (this.logFileDirectoryPath != null)
            {
                // Deleting before writing leaves exactly one fresh clone per collection.
                this.DeleteAlmLogFiles();
                // Plain ToString() indents the XML, unlike the unformatted string sent to the
                // library.
                this.SaveAlmFileClone(almXml.ToString());
            }

            return almXml;
        }

        /// <summary>
        /// ALMの出力先の監視を開始
        /// </summary>
        private void StartLogFileMonitoring()
        {
            // The volatile flag is re-read on each pass, with no pause between passes. A
            // collection happens only when the clone file is absent, for example at start-up or
            // after an external delete.
            while (this.isMonitoring)
            {
                string ijplmLibAlmLogFileName = Path.Combine(this.logFileDirectoryPath, this.AlmFileName + ".xml");

                lock (this.monitorLock)
                {
                    // The flag is checked again inside the lock. Once CollectAndSendAlm has
                    // cleared it there, no further background collection can start.
                    if (this.isMonitoring && !File.Exists(ijplmLibAlmLogFileName))
                    {
                        _ = this.CollectAlmAndOutputLog();
                    }
                }
            }

            CrossModelHandler.TraceLog("MonitoringEnd", nameof(this.StartLogFileMonitoring));
        }

        #endregion Method
    }
}
