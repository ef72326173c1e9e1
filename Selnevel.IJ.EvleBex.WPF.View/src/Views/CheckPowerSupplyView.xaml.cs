/*
 * Code-behind for the power-supply view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// CheckPowerSupplyView.xaml の相互作用ロジック
    /// </summary>
    public partial class CheckPowerSupplyView : UserControl
    {
        public CheckPowerSupplyView()
        {
            InitializeComponent();
        }
    }
}
