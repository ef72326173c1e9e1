using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// シーン情報格納先
    /// </summary>
    public interface ISmartGSViewData
    {
        /// <summary>
        /// trueの場合、サイレント実行
        /// </summary>
        bool IsAutoReply { get; set; }

        /// <summary>
        /// シーンタイトル
        /// </summary>
        string TitleStr { get; set; }

        /// <summary>
        /// 本文上部の動画格納先
        /// </summary>
        string MainAnimeImagePathStr { get; set; }

        /// <summary>
        /// インク情報繰り返し上部の動画格納先
        /// </summary>
        string IkvAnimeImagePathStr { get; set; }

        /// <summary>
        /// シナリオ本文
        /// </summary>
        string DescriptionStr { get; set; }

        /// <summary>
        /// true:表示、false:非表示　インク情報
        /// </summary>
        bool IsShowInkView { get; set; }

        /// <summary>
        /// true:表示、false:非表示　コンボボックス
        /// </summary>
        bool IsShowComboBox { get; set; }

        /// <summary>
        /// true:表示、false:非表示　ダウンロード画面時のみ表示
        /// </summary>
        bool IsShowProcessing { get; set; }

        /// <summary>
        /// ScanGSの状態情報
        /// </summary>
        string ProgressString { get; set; }

        /// <summary>
        /// ボタンリスト
        /// </summary>
        List<ISmartGSButtonData> ButtonList { get; set; }

        /// <summary>
        /// プリンター情報リスト
        /// </summary>
        List<ISmartGSListData> ListDatas { get; set; }

        /// <summary>
        /// 注意喚起リンクを表示するかどうか
        /// </summary>
        bool IsShowCautionLink { get; set; }

        /// <summary>
        /// 注意喚起リンク文言
        /// </summary>
        string CautionLinkStr { get; set; }

        /// <summary>
        /// 注意喚起ファイル情報
        /// </summary>
        List<ISmartGSCautionSet> SmartGSCautionSetList { get; set; }

        /// <summary>
        /// エラー時「終了」ボタン文言
        /// </summary>
        string CloseDialogButtonStr { get; set; }

    }
}
