using Selnevel.IJ.Common.ViewModel.Properties;
using System.ComponentModel;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// ドライバー最新情報取得 UseCase
    /// </summary>
    public interface IMSetupOnlineProcessUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// 総処理数
        /// </summary>
        int TotalProcessCount { get; set; }

        /// <summary>
        /// 実行済処理数
        /// </summary>
        int CurrentProcessCount { get; set; }

        /// <summary>
        /// 総ダウンロードサイズ
        /// </summary>
        ulong TotalDownloadSize { get; set; }

        /// <summary>
        /// ダウンロード済サイズ
        /// </summary>
        ulong AlreadyDownloadedSize { get; set; }

        /// <summary>
        /// 通信実施中か
        /// </summary>
        bool IsProcessing { get; }

        /// <summary>
        /// 共通最新情報取得実行
        /// </summary>
        ViewProcessResult ExecuteCommonLatestDLProcess();

        /// <summary>
        /// 該当プリンター最新情報取得実行
        /// </summary>
        ViewProcessResult ExecuteModelLatestDLProcess();

        /// <summary>
        /// 機種別最新情報取得実行のみ
        /// </summary>
        ViewProcessResult ExecuteOnlyModelLatestDLAndParse();

        /// <summary>
        /// ダウンロード処理中止
        /// </summary>
        bool CancelProcess();
    }

}
