/*
 * Busy popup shown while the password of the selected SSID is checked automatically; like the
 * password input popup, it plays SmallProcessing.gif from Resources\GIF beside the executable.
 */
using System.Diagnostics;
using System.IO;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// ProcessingPopupViewForPassCheckView.xaml の相互作用ロジック
    /// </summary>
    public partial class ProcessingPopupViewForPassCheckView : DisposableViewBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProcessingPopupViewForPassCheckView()
        {
            this.InitializeComponent();

            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF", "SmallProcessing.gif");
        }

        /// <summary>
        /// Disposeメソッド : Managedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeManagedResources()
        {
            this.gifAnimation?.Dispose();
        }

        /// <summary>
        /// Disposeメソッド : Unmanagedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
