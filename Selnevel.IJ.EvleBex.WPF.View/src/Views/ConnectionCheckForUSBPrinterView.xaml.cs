/*
 * Shows the USB connection-check screen, which plays the same PrinterConnecting.gif as the
 * connecting view from the Resource\IMG folder beside the executable.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>ConnectionCheckForUSBPrinterView.xaml の相互作用ロジック</summary>
    public partial class ConnectionCheckForUSBPrinterView : UserControl
    {
        public ConnectionCheckForUSBPrinterView()
        {
            InitializeComponent();
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "PrinterConnecting.gif");
        }
    }
}
