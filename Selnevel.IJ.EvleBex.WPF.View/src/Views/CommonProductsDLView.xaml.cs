/*
 * Shows the download animation by pointing the GIF control at Download.gif in the Resource\IMG
 * folder next to the running executable.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// Interaction logic for CommonProductsDLView.xaml
    /// </summary>
    public partial class CommonProductsDLView : UserControl
    {
        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonProductsDLView()
        {
            // The GIF path is built from the main module's folder, not the working directory, so
            // the file is found however the program was started.
            InitializeComponent();

            // GIFファイルフルパス
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "Download.gif");
        }
        #endregion constructor
    }
}
