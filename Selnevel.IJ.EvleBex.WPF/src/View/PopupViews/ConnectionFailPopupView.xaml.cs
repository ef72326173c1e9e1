/*
 * Code-behind for a pop-up user control; the constructor does nothing beyond InitializeComponent,
 * so the dialog's elements and text are all defined in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// ConnectionFailPopupView:：接続失敗ポップアップ画面の制御
    /// </summary>
    public partial class ConnectionFailPopupView : UserControl
    {
        /// <summary>
        /// ConnectionFailPopupView
        /// </summary>
        public ConnectionFailPopupView()
        {
            this.InitializeComponent();
        }
    }
}
