/*
 * Code-behind for a pop-up user control; its constructor only runs InitializeComponent, so every
 * element and setting of this dialog comes from its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// GetDeviceStatusErrorPopupView
    /// </summary>
    public partial class GetDeviceStatusErrorPopupView : UserControl
    {
        /// <summary>
        /// GetDeviceStatusErrorPopupView
        /// </summary>
        public GetDeviceStatusErrorPopupView()
        {
            this.InitializeComponent();
        }
    }
}
