/*
 * Popup that lists networks in an ssidViewBase child and, once loaded, puts keyboard focus on that
 * child's data grid so the list can be navigated by keyboard at once. Both disposal hooks are
 * empty.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsid5GHzPopupView.xaml
    /// </summary>
    public partial class SelectSsid5GHzPopupView : DisposableViewBase
    {
        public SelectSsid5GHzPopupView()
        {
            InitializeComponent();
            this.Loaded += SelectSsid5GHzPopupView_Loaded;
        }
        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }

        private void SelectSsid5GHzPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set on Loaded because the grid must be part of the visual tree before
            // Keyboard.Focus can take effect.
            Keyboard.Focus(this.ssidViewBase.dataGrid);
        }
    }
}
