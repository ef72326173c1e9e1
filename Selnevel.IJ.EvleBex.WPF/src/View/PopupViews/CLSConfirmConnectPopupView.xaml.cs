/*
 * Code-behind for a pop-up user control; its constructor only runs InitializeComponent, which
 * builds the element tree declared in the paired XAML, so all layout lives there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// CLSConfirmConnectPopupView
    /// </summary>
    public partial class CLSConfirmConnectPopupView : UserControl
    {
        /// <summary>
        /// CLSConfirmConnectPopupView
        /// </summary>
        public CLSConfirmConnectPopupView()
        {
            this.InitializeComponent();
        }
    }
}
