using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    using Common.View.Views;

    /// <summary>
    /// GetDeviceStatusErrorPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class GetDeviceStatusErrorPopupView : DisposableViewBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GetDeviceStatusErrorPopupView()
        {
            // InitializeComponent builds the controls declared in the XAML and must run first.
            // Both dispose overrides stay empty because this view owns no resources of its own to
            // release.
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposeメソッド : Managedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Disposeメソッド : Unmanagedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
