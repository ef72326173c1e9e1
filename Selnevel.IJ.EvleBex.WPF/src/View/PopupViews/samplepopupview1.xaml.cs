using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// Interaction logic for SamplePopupView1.xaml
    /// </summary>
    public partial class SamplePopupView1 : UserControl {
    }
}
