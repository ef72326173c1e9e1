/*
 * Code-behind for a pop-up user control whose constructor only calls InitializeComponent; the
 * elements, text and bindings of this dialog come entirely from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// CLSConfirmPrinterNamePopupView
    /// </summary>
    public partial class CLSConfirmPrinterNamePopupView : UserControl
    {
        /// <summary>
        /// CLSConfirmPrinterNamePopupView
        /// </summary>
        public CLSConfirmPrinterNamePopupView()
        {
            this.InitializeComponent();
        }
    }
}
