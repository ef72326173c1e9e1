/*
 * Popup view driven wholly by its XAML. The code only initializes the component and fills the two
 * abstract disposal hooks with empty bodies.
 */
using Selnevel.IJ.Common.View.Views;
using System.Windows;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for UniqueDownloadErrorPopupView.xaml
    /// </summary>
    public partial class UniqueDownloadErrorPopupView : DisposableViewBase
    {
        public UniqueDownloadErrorPopupView()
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
