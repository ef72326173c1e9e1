/*
 * Shows the connection-success animation, SuccessConnect.gif, from the Resource\IMG folder next to
 * the running executable.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for DetectUSBDeviceView.xaml
    /// </summary>
    public partial class DetectUSBDeviceView : UserControl
    {
        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DetectUSBDeviceView()
        {
            InitializeComponent();
            // The path comes from the process's main module, so it does not depend on the current
            // directory.
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "SuccessConnect.gif");
        }
        #endregion constructor
    }
}
