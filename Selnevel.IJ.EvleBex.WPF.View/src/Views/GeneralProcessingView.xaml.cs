/*
 * Code-behind for the general processing screen: once the XAML loads, it points the gifAnimation
 * element at Processing.gif in Resource\IMG beside the running executable.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;

    
    /// <summary>
    /// Achieve function in GeneralProcessing screen.
    /// </summary>
    public partial class GeneralProcessingView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GeneralProcessingView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates gifAnimation, and the path comes
            // from the main module rather than the working directory.
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "Processing.gif");
        }
    }
}
