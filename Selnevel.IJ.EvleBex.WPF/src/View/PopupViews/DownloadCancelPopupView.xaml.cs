/*
 * Code-behind for a pop-up user control whose constructor only calls InitializeComponent, loading
 * the element tree described in its paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// DownloadCancelPopupView
    /// </summary>
    public partial class DownloadCancelPopupView : UserControl
    {
        /// <summary>
        /// DownloadCancelPopupView
        /// </summary>
        public DownloadCancelPopupView()
        {
            this.InitializeComponent();
        }
    }
}
