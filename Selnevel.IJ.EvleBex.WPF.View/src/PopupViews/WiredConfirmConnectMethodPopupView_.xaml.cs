/*
 * Popup view built entirely from its XAML markup. The code calls InitializeComponent and provides
 * empty managed and unmanaged disposal overrides, so nothing extra is released.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for WiredConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class WiredConfirmConnectMethodPopupView : DisposableViewBase
    {
        public WiredConfirmConnectMethodPopupView()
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
