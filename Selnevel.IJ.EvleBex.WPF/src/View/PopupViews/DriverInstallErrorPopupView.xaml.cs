/*
 * Code-behind for a pop-up user control whose constructor just calls InitializeComponent, building
 * the element tree that its paired XAML markup declares.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// DriverInstallErrorPopupView
    /// </summary>
    public partial class DriverInstallErrorPopupView : UserControl
    {
        /// <summary>
        /// DriverInstallErrorPopupView
        /// </summary>
        public DriverInstallErrorPopupView()
        {
            this.InitializeComponent();
        }
    }
}
