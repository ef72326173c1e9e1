/*
 * Objects read from the SmartGS contents XML. ScenesData holds the screens shown for one printer
 * status and a cursor over them: the default scene is the first one, and GoToNextScene /
 * BackToPreviousScene move the cursor within the list.
 */
namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

    /// <summary>
    /// プリンタの1状態に対応する画面群
    /// </summary>
    public class ScenesData : IScenesData
    {
        /// <summary>
        /// Held by reference as given, so later changes to the caller's list show up here. It is
        /// never null because the constructor replaces null with an empty list, which lets
        /// SceneCount and the scene getters skip a null check.
        /// </summary>
        private readonly List<IViewData> scenes;
        /// <summary>
        /// Cursor for CurrentScene, starting at 0. GoToNextScene and BackToPreviousScene keep it
        /// within 0 to Count - 1 for a non-empty list; for an empty list it stays 0 and
        /// CurrentScene returns null.
        /// </summary>
        private int index;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScenesData"/> class.
        /// </summary>
        /// <param name="statusName">プリンタの状態名</param>
        /// <param name="scenes">画面 (表示順)</param>
        public ScenesData(string statusName, List<IViewData> scenes)
        {
            this.StatusName = statusName;
            this.scenes = scenes ?? new List<IViewData>();
        }

        public string StatusName { get; }

        public int SceneCount => this.scenes.Count;

        /// <summary>
        /// The first scene whatever the cursor is; null when the list is empty.
        /// </summary>
        public IViewData DefaultScene => this.scenes.Count > 0 ? this.scenes[0] : null;

        /// <summary>
        /// The bounds check makes an empty list return null instead of throwing, since index 0 is
        /// not below Count 0.
        /// </summary>
        public IViewData CurrentScene => this.index < this.scenes.Count ? this.scenes[this.index] : null;

        /// <summary>
        /// Returns the cursor to the first scene, so CurrentScene matches DefaultScene again when
        /// any scene exists.
        /// </summary>
        public void ResetIndex()
        {
            this.index = 0;
        }

        public void GoToNextScene()
        {
            // Stops at the last scene: with 3 scenes the cursor goes 0, 1, 2 and stays at 2, since
            // 2 < 3 - 1 is false. With no scenes, 0 < -1 is false and nothing moves.
            if (this.index < this.scenes.Count - 1)
            {
                this.index++;
            }
        }

        public void BackToPreviousScene()
        {
            // At the first scene this does nothing, so the cursor never goes below 0.
            if (this.index > 0)
            {
                this.index--;
            }
        }
    }

    /// <summary>1画面</summary>
    public class ViewData : IViewData
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string ProgressString { get; set; }

        public string ImagePath { get; set; }

        public bool IsShowInkView { get; set; }

        public bool IsListView { get; set; }

        public bool IsShowCaution { get; set; }

        public bool IsProgressView { get; set; }

        public bool IsAutoReplyWithActionLangage { get; set; }

        public bool IsAutoReplyWithActionCountry { get; set; }

        public bool IsAutoReplyWithActionTime { get; set; }

        public bool IsAutoReplyWithParam { get; set; }

        public string AutoReplyParam { get; set; }

        /// <summary>
        /// Starts as an empty list, as does every List property in these classes, so a new object
        /// can be enumerated without a null check; the public setter can still put null here.
        /// </summary>
        public List<IListData> ListDataList { get; set; } = new List<IListData>();

        public List<IButtonData> ButtonList { get; set; } = new List<IButtonData>();

        public ICautionData Caution { get; set; }
    }

    /// <summary>リストの項目</summary>
    public class ListData : IListData
    {
        public string Title { get; set; }

        public string Param { get; set; }
    }

    /// <summary>ボタン</summary>
    public class ButtonData : IButtonData
    {
        public string Title { get; set; }

        public string SendData { get; set; }

        public ButtonType ButtonActionType { get; set; }

        public ButtonPosition ButtonPositionType { get; set; }
    }

    /// <summary>注意事項</summary>
    public class CautionData : ICautionData
    {
        public string Title { get; set; }

        public List<ICautionDetailData> CautionDetailList { get; set; } = new List<ICautionDetailData>();

        public List<IButtonData> ButtonList { get; set; } = new List<IButtonData>();
    }

    /// <summary>注意事項の1項目</summary>
    public class CautionDetailData : ICautionDetailData
    {
        public string Message { get; set; }

        public string ImagePath { get; set; }
    }

    /// <summary>インク色の表示</summary>
    public class InkColorData : IInkColorData
    {
        public string InkName { get; set; }

        public string InkShowName { get; set; }

        public string ImagePath { get; set; }
    }

    /// <summary>インク状態の表示</summary>
    public class InkStatusData : IInkStatusData
    {
        public string StatusName { get; set; }

        public string ImagePath { get; set; }
    }

    /// <summary>SmartGS コンテンツXMLの内容</summary>
    public class SmartGSContentsXMLInfo : ISmartGSContentsXMLInfo
    {
        /// <summary>
        /// Each entry keeps its own scene cursor, which moves independently of the others.
        /// </summary>
        public List<IScenesData> StatusDetail { get; set; } = new List<IScenesData>();

        public List<IInkColorData> InkColorList { get; set; } = new List<IInkColorData>();

        public List<IInkStatusData> InkStatusList { get; set; } = new List<IInkStatusData>();
    }
}
