/*
 * Popup view whose content comes entirely from its XAML. The code only builds the component and
 * overrides both DisposableViewBase disposal hooks with empty bodies, since there is nothing extra
 * to release.
 */
using System.Windows.Controls;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{

    /// <summary>
    /// SamplePopupView1.xaml の相互作用ロジック
    /// </summary>
    public partial class SamplePopupView1 : DisposableViewBase
    {
        #region Constructors

        /// <summary>
        /// SamplePopupView1クラスのインスタンスを初期化する
        /// </summary>
        public SamplePopupView1()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>管理リソースを破棄する処理
        /// </summary>
        protected override void DisposeManagedResources()
        {
        }

        /// <summary>アプリケーションリソースを破棄する処理
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
