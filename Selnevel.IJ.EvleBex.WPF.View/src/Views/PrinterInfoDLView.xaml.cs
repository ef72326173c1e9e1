/*
 * Code-behind for the printer-information download screen: once the XAML loads, it points
 * gifAnimation at Processing.gif in Resource\IMG beside the executable.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in PrinterInfoDL screen.
    /// </summary>
    public partial class PrinterInfoDLView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrinterInfoDLView()
        {
            InitializeComponent();
            // InitializeComponent must run first, because it creates gifAnimation, and the path
            // does not depend on the current directory.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "Processing.gif");
        }
    }
}
