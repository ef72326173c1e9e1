/*
 * Parses the language file of an unpacked SmartGS contents folder:
 *   <SmartGSContents>
 *     <InkColorList><InkColor name="BK" showName="Black" image="img/ink_bk.png"/></InkColorList>
 *     <InkStatusList><InkStatus name="set_ok" image="img/ink_ok.png"/></InkStatusList>
 *     <StatusDetail>
 *       <Status name="idle">
 *         <Scene title=".." message=".." image=".." progress="%d min" inkView="false" listView="true"
 *                caution="false" progressView="false" autoReplyLanguage="false"
 *                autoReplyCountry="false" autoReplyTime="false" autoReplyParam="..">
 *           <List><Item title="English" param="english"/></List>
 *           <Button title="Next" sendData=".." type="Next" position="PositiveButton"/>
 *           <Caution title=".."><Detail message=".." image=".."/><Button title="OK" type="Caution" position="SingleButton"/></Caution>
 *         </Scene>
 *       </Status>
 *     </StatusDetail>
 *   </SmartGSContents>
 * A button's type is a ButtonType name; type="Select" confirms a list scene (the chosen item is sent)
 * and type="Manual" opens the printer-error manual.
 * Image paths are relative to the contents folder and are returned as full paths. A scene replies
 * automatically with a fixed value when it has an autoReplyParam attribute.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
    using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

    /// <summary>
    /// SmartGS XML ハンドラ
    /// </summary>
    public static class SmartGSXMLHandler
    {
        /// <summary>
        /// SmartGS コンテンツXMLの解析
        /// </summary>
        public class SmartGSXmlParse : ISmartGSXmlParse
        {
            /// <summary>
            /// Base folder for FullPath. ParseSmartGSXml sets it before building anything, so every
            /// image path resolved during one parse uses that call's folder. The next call
            /// overwrites it.
            /// </summary>
            private string folderPath;

            /// <inheritdoc/>
            public ISmartGSContentsXMLInfo ParseSmartGSXml(string smartGSFolderPath, string contentsFileName)
            {
                // A missing argument yields null, the same result as an unreadable file, so
                // callers cannot tell the two apart from the return value.
                if (string.IsNullOrEmpty(smartGSFolderPath) || string.IsNullOrEmpty(contentsFileName))
                {
                    return null;
                }

                this.folderPath = smartGSFolderPath;
                XElement root;
                try
                {
                    // XElement.Load throws for a missing file or malformed XML; every exception is
                    // caught, logged with its message and turned into a null result.
                    root = XElement.Load(Path.Combine(smartGSFolderPath, contentsFileName));
                }
                catch (Exception ex)
                {
                    CrossModelHandler.TraceLog("SmartGS XML Load Failed: " + ex.Message);
                    return null;
                }

                var info = new SmartGSContentsXMLInfo();
                // AddRange enumerates the Select at once, so FullPath runs now, while folderPath
                // still holds this call's folder; inks keep document order.
                info.InkColorList.AddRange(root.Child("InkColorList").Children("InkColor").Select(c => (IInkColorData)new InkColorData
                {
                    InkName = c.Value("name"),
                    InkShowName = c.Value("showName"),
                    ImagePath = this.FullPath(c.Value("image")),
                }));
                info.InkStatusList.AddRange(root.Child("InkStatusList").Children("InkStatus").Select(s => (IInkStatusData)new InkStatusData
                {
                    StatusName = s.Value("name"),
                    ImagePath = this.FullPath(s.Value("image")),
                }));
                // Each Status element becomes one ScenesData holding its name and its Scene
                // elements converted by CreateViewData, in document order; ToList makes the scene
                // list eager as well.
                info.StatusDetail.AddRange(root.Child("StatusDetail").Children("Status").Select(s =>
                    (IScenesData)new ScenesData(s.Value("name"), s.Children("Scene").Select(this.CreateViewData).ToList())));

                return info;
            }

            /// <summary>
            /// Builds one scene: text attributes are copied as read, flag attributes go through
            /// IsTrue and image paths through FullPath, and the list items, buttons and optional
            /// caution become nested objects.
            /// </summary>
            private IViewData CreateViewData(XElement scene)
            {
                // Read once and used twice: IsAutoReplyWithParam is true exactly when this value
                // is not null, and AutoReplyParam carries the value itself.
                var autoReplyParam = scene.Value("autoReplyParam");
                // Caution stays null when the scene has no Caution element, while IsShowCaution
                // comes from the separate caution attribute, so the two are set independently.
                var caution = scene.Child("Caution");
                return new ViewData
                {
                    Title = scene.Value("title"),
                    Message = scene.Value("message"),
                    ProgressString = scene.Value("progress"),
                    ImagePath = this.FullPath(scene.Value("image")),
                    IsShowInkView = IsTrue(scene.Value("inkView")),
                    IsListView = IsTrue(scene.Value("listView")),
                    IsShowCaution = IsTrue(scene.Value("caution")),
                    IsProgressView = IsTrue(scene.Value("progressView")),
                    IsAutoReplyWithActionLangage = IsTrue(scene.Value("autoReplyLanguage")),
                    IsAutoReplyWithActionCountry = IsTrue(scene.Value("autoReplyCountry")),
                    IsAutoReplyWithActionTime = IsTrue(scene.Value("autoReplyTime")),
                    IsAutoReplyWithParam = autoReplyParam != null,
                    AutoReplyParam = autoReplyParam,
                    ListDataList = scene.Child("List").Children("Item").Select(i => (IListData)new ListData { Title = i.Value("title"), Param = i.Value("param") }).ToList(),
                    ButtonList = scene.Children("Button").Select(CreateButtonData).ToList(),
                    Caution = caution == null ? null : new CautionData
                    {
                        Title = caution.Value("title"),
                        CautionDetailList = caution.Children("Detail").Select(d => (ICautionDetailData)new CautionDetailData { Message = d.Value("message"), ImagePath = this.FullPath(d.Value("image")) }).ToList(),
                        ButtonList = caution.Children("Button").Select(CreateButtonData).ToList(),
                    },
                };
            }

            /// <summary>
            /// Static because buttons carry no image paths; scene buttons and caution buttons both
            /// go through it.
            /// </summary>
            private static IButtonData CreateButtonData(XElement button)
            {
                // This Enum.TryParse overload is case-sensitive and also accepts numeric strings.
                // When parsing fails, including for a missing attribute, the out value is the
                // enum's default (value 0), so an unknown type such as "next" does not throw.
                Enum.TryParse(button.Value("type"), out ButtonType buttonType);
                Enum.TryParse(button.Value("position"), out ButtonPosition buttonPosition);
                return new ButtonData
                {
                    Title = button.Value("title"),
                    SendData = button.Value("sendData"),
                    ButtonActionType = buttonType,
                    ButtonPositionType = buttonPosition,
                };
            }

            /// <summary>
            /// Accepts "true" in any case, or "1"; null, empty, "0" or any other text such as "yes"
            /// gives false.
            /// </summary>
            private static bool IsTrue(string value)
            {
                return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1";
            }

            /// <summary>
            /// Null or empty paths come back unchanged; otherwise Path.Combine joins them, e.g.
            /// folder C:\sgs with img/ink_bk.png gives C:\sgs\img/ink_bk.png, and a rooted image
            /// path replaces the folder entirely.
            /// </summary>
            private string FullPath(string relativePath)
            {
                return string.IsNullOrEmpty(relativePath) ? relativePath : Path.Combine(this.folderPath, relativePath);
            }
        }
    }
}
