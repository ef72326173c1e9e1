using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    using Common.View.Views;

    /// <summary>
    /// IPSearchFailPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class IPSearchFailPopupView : DisposableViewBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IPSearchFailPopupView()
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
