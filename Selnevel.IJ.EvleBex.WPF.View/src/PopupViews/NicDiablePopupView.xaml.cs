using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    using Common.View.Views;

    /// <summary>
    /// NicDiablePopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class NicDiablePopupView : DisposableViewBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NicDiablePopupView()
        {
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
