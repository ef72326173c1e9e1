/*
 * Maps a start mode to a delegate that prepares diagnostics and then starts the matching runner.
 * Normal and Debug modes set up the CSV logger and, when the debug marker file exists, packet
 * capture. Capture mode sets up only the logger, and Setting mode sets up neither. Any other mode,
 * including Empty and Unknown, just shuts the application down. The constructor only chooses the
 * delegate; nothing runs until Run is invoked.
 */
namespace Selnevel.IJ.EvleBex.WPF.View
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;
    using Selnevel.IJ.Setup.Utility;

    /// <summary>
    /// 起動モードを管理する
    /// </summary>
    internal class ExeModeRunner
    {
        public ExeModeRunner(ExeMode mode)
        {
            switch (mode)
            {
                case ExeMode.Normal:
                    this.Run = this.RunNormalMode;
                    break;

                case ExeMode.Debug:
                    this.Run = this.RunDebugMode;
                    break;

                case ExeMode.OnlineAuto:
                    this.Run = this.RunOnlineAutoMode;
                    break;

                case ExeMode.Capture:
                    this.Run = this.RunCaptureMode;
                    break;

                case ExeMode.Setting:
                    this.Run = this.RunSettingMode;
                    break;

                default:
                    this.Run = x =>
                    {
                        Application.Current.Shutdown();
                    };
                    break;
            }
        }

        /// <summary>
        /// 指定された起動モードで実行する関数
        /// </summary>
        internal Action<IEnumerable<ExeParam>> Run { get; private set; }

        /// <summary>
        /// CsvLogHandlerの初期化
        /// </summary>
        private static void InitializeLogger()
        {
            string outputFilePath = null;
            try
            {
                var LogOutputPath = AppConstants.LogOutputPath;

                // Every start removes the previous MS4*.csv logs from the log folder, whether or
                // not a new log file is written.
                foreach (var fileName in Directory.EnumerateFiles(LogOutputPath, "MS4*.csv"))
                {
                    File.Delete(fileName);
                }

                // A log file is created only when the debug marker file exists. Its name borrows
                // the unique part of a temporary file name (for example, tmpAB12.tmp becomes
                // MS4AB12.csv), so it matches the pattern that is deleted on the next start.
                if (AppSettingHandler.IsDevelopmentVersion)
                {
                    //出力先相対パスに使用されるファイル名（ファイル名のみ、ファイルの存在可不可に関わらず、フルパス化した時に出力ファイルと重ならないなら可）
                    var tmpFilePath = Path.GetTempFileName();

                    //出力ファイル名先相対パスに使用されるファイル名を一回使用したら削除（ファイル名のみ）
                    File.Delete(tmpFilePath);

                    //出力ファイル名のみ作成
                    var outputFileName = Path.ChangeExtension(Path.GetFileName(tmpFilePath), "csv").Replace("tmp", "MS4");

                    //ログ出力ファイル名のフルパス作成
                    outputFilePath = Path.Combine(LogOutputPath, outputFileName);

                    //各ログ出力用ファイル生成
                    using (var stream = File.Create(outputFilePath))
                    {
                        stream.Close();
                    }

                    // Shift_JISでエンコード
                    var sjisEnc = Encoding.GetEncoding("Shift_JIS");

                    // 書き込み
                    using (var writer = new StreamWriter(outputFilePath, true, sjisEnc))
                    {
                        // The header row is written in Shift_JIS, in append mode, onto the empty
                        // file just created.
                        writer.WriteLine("年月日,時分秒,実行時間(ミリ秒),スレッドID,モジュール名,クラス名,メソッド名,Input,Output, Return,任意の文字列");
                        writer.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing log folder, leaves the path null, and the logger
                // is still initialized with that null path.
                outputFilePath = null;
            }

            // The as-cast gives null when the stored LogLevel is not an int.
            var logLevel = AppSettingHandler.GetConfiguration(ExeParamName.LogLevel) as int?;
            LoggerFactory.Initialize(new CrossModel.Log.LogHandler(outputFilePath, logLevel), new Log.AutoLogProxyFactory());
        }

        private static void InitializePacketLogger()
        {
            // Packet capture runs only when the debug marker file exists; otherwise this method
            // does nothing.
            if (!AppSettingHandler.IsDevelopmentVersion)
            {
                return;
            }

            // Capture is configured from the tshark settings, writes into the same folder as the
            // CSV log and is started immediately.
            CrossModelHandler.InitializePacketLogger(
                    new global::EvleBex.WPF.CrossModel.Log.PacketLogger(
                        Settings.Default.TsharkPath,
                        Settings.Default.TsharkAdapterName,
                        Settings.Default.TsharkArgs,
                        AppConstants.LogOutputPath));

            CrossModelHandler.StartPacketCapture();
        }

        /// <summary>
        /// 通常モードで実行する
        /// </summary>
        /// <param name="exeParams">実行パラメータ</param>
        private void RunNormalMode(IEnumerable<ExeParam> exeParams)
        {
            // The loggers are set up before the runner so that everything the runner does can be
            // logged.
            InitializeLogger();
            InitializePacketLogger();

            NormalModeRunner.Run(exeParams);
        }

        /// <summary>
        /// デバッグモードで実行する
        /// </summary>
        /// <param name="exeParams">実行パラメータ</param>
        private void RunDebugMode(IEnumerable<ExeParam> exeParams)
        {
            InitializeLogger();
            InitializePacketLogger();

            DebugModeRunner.Run(exeParams);
        }

        private void RunSettingMode(IEnumerable<ExeParam> exeParams)
        {
            // Setting mode initializes neither the logger nor packet capture.
            SettingModeRunner.Run(exeParams);
        }

        private void RunCaptureMode(IEnumerable<ExeParam> exeParams)
        {
            InitializeLogger();

            CaptureModeRunner.Run(exeParams);
        }

        private void RunOnlineAutoMode(IEnumerable<ExeParam> exeParams)
        {
            throw new NotSupportedException();
        }
    }
}
