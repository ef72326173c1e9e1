namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ドライバーインストールのステータス
    /// </summary>
    public enum DriverInstallProcessStep
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// ドライバインストール
        /// </summary>
        DriverInstalling = 1,

        /// <summary>
        /// 印刷可能か確認
        /// </summary>
        ConnectionChecking = 2,

        /// <summary>
        /// プリンタキューの作成
        /// </summary>
        QueueCreating = 3,

        /// <summary>
        /// 処理完了
        /// </summary>
        ProcessComplete = 4,

        // Names the use cases use for the same steps.
        InstallingDriver = DriverInstalling,
        LookingForPrinter = ConnectionChecking,
        CheckingPrinterRegistration = QueueCreating,
        CopyCompleteDriverInstall = ProcessComplete
    }
}
