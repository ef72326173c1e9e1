/*
 * Code-behind for a pop-up user control; InitializeComponent in the constructor is its only work,
 * building the dialog declared in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// DownloadErrorPopupView
    /// </summary>
    public partial class DownloadErrorPopupView : UserControl
    {
        /// <summary>
        /// DownloadErrorPopupView
        /// </summary>
        public DownloadErrorPopupView()
        {
            this.InitializeComponent();
        }
    }
}
