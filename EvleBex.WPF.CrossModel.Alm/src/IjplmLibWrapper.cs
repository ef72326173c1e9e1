using System;
using System.IO;
using Selnevel.IJ.Common.Utility;

namespace EvleBex.WPF.CrossModel.Alm
{
    /// <summary>
    /// IJPLMStandAloneのラッピングクラス
    /// </summary>
    internal class IjplmLibWrapper : ContextBoundObject
    {
        #region Field

        /// <summary>
        /// アプリケーション名
        /// </summary>
        private readonly string appName;

        /// <summary>
        /// ALM dll へのパス
        /// </summary>
        private readonly string dllPath;

        /// <summary>
        /// FreeIJPLMLibを行うまでの固有ハンドル
        /// </summary>
        private IntPtr hLib = IntPtr.Zero;

        #endregion Field

        #region Constructor

        /// <summary>
        /// インスタンスを見えなくする
        /// </summary>
        /// <param name="appName">アプリケーション名</param>
        /// <param name="dllPath">ALM dll へのパス</param>
        private IjplmLibWrapper(string appName, string dllPath)
        {
            this.appName = appName;
            this.dllPath = dllPath;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// インスタンス化します。対象ファイルを存在しない場合はnullが返ります。
        /// </summary>
        /// <param name="appName">アプリケーション名</param>
        /// <param name="dllPath">ALM dll へのパス</param>
        /// <returns>生成したインスタンス。対象ファイルを存在しない場合はnull</returns>
        internal static IjplmLibWrapper CreateInstance(string appName, string dllPath)
        {
            // Blank inputs or a missing DLL return null instead of throwing. Callers must check
            // for null.
            if (string.IsNullOrWhiteSpace(appName))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(dllPath))
            {
                return null;
            }

            if (!File.Exists(dllPath))
            {
                return null;
            }

            return new IjplmLibWrapper(appName, dllPath);
        }

        /// <summary>
        /// IJPLMStandAloneのFunction取得
        /// </summary>
        /// <returns>true:初期化成功時 /false:初期化失敗時</returns>
        internal bool LoadIJPLMLib()
        {
            // A nonzero handle means the library is already loaded, so the DLL is not loaded a
            // second time.
            if (this.hLib != IntPtr.Zero)
            {
                return true;
            }

            // The handle is written straight into the field; if loading throws after it is stored,
            // the library is freed and the handle reset to zero.
            try
            {
                return IjplmLibMethod.LoadIjplmLib(this.dllPath, out this.hLib);
            }
            catch
            {
                this.FreeIJPLMLib();
                throw;
            }
        }

        /// <summary>
        /// IJPLMStandAloneでALM情報送信
        /// </summary>
        /// <param name="almFileName">ALM送信用ファイル名</param>
        /// <param name="xmlFormatString">ALM送信用データ</param>
        internal void WriteAppInfo(string almFileName, string xmlFormatString)
        {
            if (string.IsNullOrWhiteSpace(almFileName))
            {
                throw new ArgumentException($"'{nameof(almFileName)}' を null または空白にすることはできません", nameof(almFileName));
            }

            if (xmlFormatString == null)
            {
                throw new ArgumentNullException(nameof(xmlFormatString));
            }

            // This calls the static delegate, which is set only after LoadIJPLMLib succeeds.
            // Calling it before that hits a null delegate.
            IjplmLibMethod.WriteAppInfo(almFileName, this.appName, xmlFormatString);
        }

        /// <summary>
        /// IJPLMStandAloneのHandler解放処理
        /// </summary>
        internal void FreeIJPLMLib()
        {
            if (this.hLib != IntPtr.Zero)
            {
                IjplmLibMethod.FreeIjplmLib(this.hLib);
                // The handle is reset to zero so the finalizer does not free the library a second
                // time.
                this.hLib = IntPtr.Zero;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~IjplmLibWrapper()
        {
            // The finalizer frees the library only if FreeIJPLMLib was never called.
            this.FreeIJPLMLib();
        }

        #endregion Method
    }
}
