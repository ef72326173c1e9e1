/*
 * Code-behind for the printer search screen: once the XAML loads, it points gifAnimation at
 * PrinterSearching.gif in Resource\IMG beside the executable.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in SearchPrinter screen.
    /// </summary>
    public partial class SearchPrinterView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchPrinterView()
        {
            InitializeComponent();
            // The path is built from the main module's file location, so the image resolves no
            // matter which directory the process was started from.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "PrinterSearching.gif");
        }
    }
}
