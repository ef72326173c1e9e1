/*
 * Popup built around an ssidViewBase child whose data grid receives keyboard focus when the view
 * finishes loading, so arrow keys work immediately. The disposal hooks release nothing.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsidApSearchPopupView.xaml
    /// </summary>
    public partial class SelectSsidApSearchPopupView : DisposableViewBase
    {
        public SelectSsidApSearchPopupView()
        {
            InitializeComponent();
            this.Loaded += SelectSsidApSearchPopupView_Loaded;
        }
        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }

        private void SelectSsidApSearchPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Done in Loaded rather than the constructor because, before loading, the grid is not
            // yet in the visual tree and Keyboard.Focus would not take effect.
            Keyboard.Focus(this.ssidViewBase.dataGrid);
        }
    }
}
