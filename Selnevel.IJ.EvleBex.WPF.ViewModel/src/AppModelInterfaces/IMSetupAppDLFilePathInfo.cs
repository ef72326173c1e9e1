namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// アプリケーションダウンロードファイルパス
    /// </summary>
    public interface IMSetupAppDLFilePathInfo
    {

        #region プロパティ

        /// <summary>
        /// アプリケーションID
        /// </summary>
        string AppID { get; set; }

        /// <summary>
        /// ファイルパス
        /// </summary>
        string AppFileFullPath { get; set; }

        #endregion

    }
}
