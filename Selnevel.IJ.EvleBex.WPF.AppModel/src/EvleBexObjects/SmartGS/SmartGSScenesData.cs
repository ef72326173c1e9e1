/*
 * Wraps a core scenes object for the view, converting its scenes into view data on every property
 * read and forwarding navigation calls to it. The error scene is built once at construction, while
 * the initial, default and current scenes are rebuilt each time they are read.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    /// <summary>
    /// The Data which is specific to Appmodel.
    /// </summary>
    internal class SmartGSScenesData: ISmartGSScenesData {
        public SmartGSScenesData(Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.IScenesData scenesData) {
            this.scenesData = scenesData;
            // StatusName has no fallback and can be null, while SceneCount falls back to 0.
            this.StatusName = scenesData?.StatusName;
            this.SceneCount = scenesData?.SceneCount ?? 0;
            this.ErrorScene = SmartGSViewData.CreateErrorViewData();
        }

        public string StatusName { get; set;}

        public ISmartGSViewData InitialScene {
            get {
                // Each read returns a new, empty view data object.
                return SmartGSViewData.CreateInitialViewData();
            }
        }

        public ISmartGSViewData DefaultScene {
            get {
                return SmartGSViewData.CreateViewData(this.scenesData?.DefaultScene);
            }
        }

        public ISmartGSViewData CurrentScene {
            get {
                // Converted on every read, so it shows whatever the core returns after a
                // navigation call; null when the wrapped object or its current scene is null.
                return SmartGSViewData.CreateViewData(this.scenesData?.CurrentScene);
            }
        }

        public ISmartGSViewData ErrorScene { get; }

        public int SceneCount { get; }

        public void BackToPreviousScene() {
            // With a null wrapped object, this and the other navigation calls do nothing.
            this.scenesData?.BackToPreviousScene();
        }

        public void GoToNextScene() {
            this.scenesData?.GoToNextScene();
        }

        public void ResetIndex() {
            this.scenesData?.ResetIndex();
        }

        #region Privete data
        private readonly Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData.IScenesData scenesData;
        #endregion
    }
}
