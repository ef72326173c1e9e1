/*
 * Popup whose content and behavior come from its XAML. The code-behind only initializes the
 * component and implements both DisposableViewBase disposal hooks as empty, since it keeps no
 * resources of its own.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for WirelessConfirmConnectMethodPopupView.xaml
    /// </summary>
    public partial class WirelessConfirmConnectMethodPopupView : DisposableViewBase
    {
        public WirelessConfirmConnectMethodPopupView()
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
