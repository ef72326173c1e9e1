/*
 * Code-behind for the connection-failure screen, which shows only its XAML content and has no
 * animation or logic of its own.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Achieve function in CLSConnectionFail screen.
    /// </summary>
    public partial class CLSConnectionFailView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CLSConnectionFailView()
        {
            InitializeComponent();
        }
    }
}
