/*
 * Code-behind for the connecting screen: once the XAML loads, it points the gifAnimetion element
 * at PrinterConnecting.gif in Resource\IMG beside the executable.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in CLSConnecting screen.
    /// </summary>
    public partial class CLSConnectingView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CLSConnectingView()
        {
            InitializeComponent();
            // gifAnimetion exists only after InitializeComponent, and the path is based on the
            // executable's folder rather than the working directory.
            this.gifAnimetion.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "PrinterConnecting.gif");
        }
    }
}
