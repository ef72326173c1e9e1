/*
 * Popup holding an ssidViewBase list whose data grid gets keyboard focus as soon as the view has
 * loaded, letting the user move through entries without clicking first. Neither disposal override
 * does any work.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// Interaction logic for SelectSsidNotConnectedPopupView.xaml
    /// </summary>
    public partial class SelectSsidNotConnectedPopupView : DisposableViewBase
    {
        public SelectSsidNotConnectedPopupView()
        {
            InitializeComponent();
            this.Loaded += SelectSsidNotConnectedPopupView_Loaded;
        }
        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }

        private void SelectSsidNotConnectedPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Waiting for Loaded ensures the grid is in the visual tree, which Keyboard.Focus
            // needs in order to move focus there.
            Keyboard.Focus(this.ssidViewBase.dataGrid);
        }
    }
}
