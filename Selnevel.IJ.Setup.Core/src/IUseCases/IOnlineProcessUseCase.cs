/*
 * Declares the online download stage for Latest data and applications, with progress exposed
 * through properties and change notifications. Initialize supplies the XML-check, download-path
 * and application-info handlers. Counts and sizes report progress, and CancelProcess pairs with
 * IsCanceling.
 */
namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Selnevel.IJ.Setup.Core.ICoreHandlers;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// オンライン処理(Latest・アプリケーションのダウンロード)のユースケース
    /// </summary>
    public interface IOnlineProcessUseCase : INotifyPropertyChanged
    {
        bool IsProcessing { get; }

        bool IsCanceling { get; }

        int TotalProcessCount { get; }

        int CurrentProcessCount { get; }

        /// <summary>
        /// Sizes are ulong, so totals above 4 GB fit.
        /// </summary>
        ulong DlTotalFilesSize { get; }

        ulong AlreadyDownloadSize { get; }

        Dictionary<string, uint> LatestDlFailDictionary { get; }

        Dictionary<string, uint> AppDlFailDictionary { get; }

        void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType);

        DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType);

        void CancelProcess();
    }
}
