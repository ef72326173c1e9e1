/*
 * Popup with all behavior in its XAML. The code-behind calls InitializeComponent and leaves both
 * DisposableViewBase disposal overrides empty, since it owns no resources.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// WiFiInfraInductionPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class WiFiInfraInductionPopupView : DisposableViewBase
    {
        public WiFiInfraInductionPopupView()
        {
            InitializeComponent();
        }

        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
