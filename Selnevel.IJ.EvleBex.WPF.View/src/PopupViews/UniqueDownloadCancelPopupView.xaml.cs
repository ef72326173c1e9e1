/*
 * Popup whose layout and content live in its XAML. The code-behind builds the component and
 * overrides both disposal hooks with no work to do.
 */
using Selnevel.IJ.Common.View.Views;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UniqueDownloadCancelPopupView.xaml
    /// </summary>
    public partial class UniqueDownloadCancelPopupView : DisposableViewBase
    {
        public UniqueDownloadCancelPopupView()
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
