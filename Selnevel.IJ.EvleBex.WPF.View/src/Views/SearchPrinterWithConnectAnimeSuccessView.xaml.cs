/*
 * Shows the connection-success animation: after the XAML loads, the constructor points
 * gifAnimation at SuccessConnect.gif in the Resource\IMG folder beside the running executable.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SearchPrinterWithConnectAnimeSuccessView.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchPrinterWithConnectAnimeSuccessView:UserControl
    {
        public SearchPrinterWithConnectAnimeSuccessView()
        {
            InitializeComponent();
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "SuccessConnect.gif");
        }
    }
}
