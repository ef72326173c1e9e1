/*
 * Models parsed SmartGS content. Each printer status has an IScenesData holding a sequence of
 * screens. The caller steps through them with GoToNextScene and BackToPreviousScene and goes back
 * to the start with ResetIndex. Each IViewData screen carries text, an image, optional list items,
 * buttons, a caution block and auto-reply flags. Ink color and ink status entries map printer
 * names to display names and images.
 */
namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData
{
    using System.Collections.Generic;

    /// <summary>ボタンの動作</summary>
    public enum ButtonType
    {
        Start,
        Next,
        Back,
        Cancel,
        Exit,
        Refresh,
        Caution,

        /// <summary>リストで選んだ項目をプリンタに送る (リスト画面の確定ボタン)</summary>
        Select,

        /// <summary>プリンタエラーのWEBマニュアルを開く</summary>
        Manual,
    }

    /// <summary>ボタンの位置</summary>
    public enum ButtonPosition
    {
        /// <summary>
        /// For a screen or caution that shows only one button.
        /// </summary>
        SingleButton,
        NegativeButton,
        PositiveButton,
    }

    /// <summary>
    /// プリンタの1状態に対応する画面群
    /// </summary>
    public interface IScenesData
    {
        string StatusName { get; }

        /// <summary>
        /// Number of screens held for this status.
        /// </summary>
        int SceneCount { get; }

        IViewData DefaultScene { get; }

        /// <summary>
        /// Screen at the current position, which the three navigation methods below move.
        /// </summary>
        IViewData CurrentScene { get; }

        void ResetIndex();

        void GoToNextScene();

        void BackToPreviousScene();
    }

    /// <summary>
    /// 1画面
    /// </summary>
    public interface IViewData
    {
        string Title { get; }

        string Message { get; }

        string ProgressString { get; }

        string ImagePath { get; }

        bool IsShowInkView { get; }

        bool IsListView { get; }

        bool IsShowCaution { get; }

        bool IsProgressView { get; }

        /// <summary>
        /// Unlike the other screen flags, these three auto-reply flags can be set, so code outside
        /// the content can switch them on or off.
        /// </summary>
        bool IsAutoReplyWithActionLangage { get; set; }

        bool IsAutoReplyWithActionCountry { get; set; }

        bool IsAutoReplyWithActionTime { get; set; }

        bool IsAutoReplyWithParam { get; }

        /// <summary>
        /// Value paired with IsAutoReplyWithParam.
        /// </summary>
        string AutoReplyParam { get; }

        /// <summary>
        /// Settable, so the list items can be replaced after parsing.
        /// </summary>
        List<IListData> ListDataList { get; set; }

        List<IButtonData> ButtonList { get; }

        ICautionData Caution { get; }
    }

    /// <summary>リストの項目</summary>
    public interface IListData
    {
        string Title { get; }

        /// <summary>プリンタに送る値</summary>
        string Param { get; }
    }

    /// <summary>ボタン</summary>
    public interface IButtonData
    {
        string Title { get; }

        /// <summary>
        /// Value this button sends to the printer.
        /// </summary>
        string SendData { get; }

        ButtonType ButtonActionType { get; }

        ButtonPosition ButtonPositionType { get; }
    }

    /// <summary>注意事項</summary>
    public interface ICautionData
    {
        string Title { get; }

        List<ICautionDetailData> CautionDetailList { get; }

        List<IButtonData> ButtonList { get; }
    }

    /// <summary>注意事項の1項目</summary>
    public interface ICautionDetailData
    {
        string Message { get; }

        string ImagePath { get; }
    }

    /// <summary>インク色の表示</summary>
    public interface IInkColorData
    {
        string InkName { get; }

        /// <summary>
        /// Name shown to the user for InkName.
        /// </summary>
        string InkShowName { get; }

        string ImagePath { get; }
    }

    /// <summary>インク状態の表示</summary>
    public interface IInkStatusData
    {
        /// <summary>
        /// Ink status name this entry supplies an image for.
        /// </summary>
        string StatusName { get; }

        string ImagePath { get; }
    }
}
