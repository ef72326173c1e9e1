/*
 * Popup view defined entirely by its XAML. The code-behind only calls InitializeComponent and
 * supplies the empty disposal hooks that DisposableViewBase requires, so it holds nothing to
 * release.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for USBConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class USBConfirmConnectMethodPopupView : DisposableViewBase
    {
        public USBConfirmConnectMethodPopupView()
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
