/*
 * Code-behind for the connection-success screen: once the XAML loads, it points gifAnimation at
 * SuccessConnect.gif in Resource\IMG beside the running executable.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in CLSConnectionSuccess screen.
    /// </summary>
    public partial class CLSConnectionSuccessView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CLSConnectionSuccessView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates gifAnimation, and the image is
            // located relative to the executable's own folder.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "SuccessConnect.gif");
        }
    }
}
