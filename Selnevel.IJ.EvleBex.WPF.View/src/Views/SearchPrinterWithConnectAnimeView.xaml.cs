/*
 * Shows the printer-connecting animation: after the XAML loads, the constructor points
 * gifAnimation at PrinterConnecting.gif in the Resource\IMG folder beside the running executable.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SearchPrinterWithConnectAnimeView.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchPrinterWithConnectAnimeView : UserControl
    {
        public SearchPrinterWithConnectAnimeView()
        {
            InitializeComponent();
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "PrinterConnecting.gif");
        }
    }
}
