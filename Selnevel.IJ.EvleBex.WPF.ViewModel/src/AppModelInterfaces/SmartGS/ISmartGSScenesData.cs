namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// SmartGSシーン群
    /// </summary>
    public interface ISmartGSScenesData
    {
        /// <summary>
        /// バイナリ表示状態(4b4c)
        /// </summary>
        string StatusName { get; set; }

        /// <summary>
        /// 初期画面の表示更新情報
        /// </summary>
        ISmartGSViewData InitialScene { get; }

        /// <summary>
        /// 通常モードの表示更新情報
        /// </summary>
        ISmartGSViewData DefaultScene { get; }

        /// <summary>
        /// 現在のシーン情報
        /// </summary>
        ISmartGSViewData CurrentScene { get; }

        /// <summary>
        /// エラーモードの表示更新情報
        /// </summary>
        ISmartGSViewData ErrorScene { get; }

        /// <summary>
        /// SmartGSを構成するシーンの数
        /// </summary>
        int SceneCount { get; }

        /// <summary>
        /// SmartGS次へ
        /// </summary>
        void GoToNextScene();

        /// <summary>
        /// SmartGS前へ
        /// </summary>
        void BackToPreviousScene();

        /// <summary>
        /// エラー復帰時のIndex修正用
        /// </summary>
        void ResetIndex();

    }
}
