/*
 * Loads the view and points its animation control at CLSSetting.gif in Resource\IMG.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// CLSSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class CLSSettingView : UserControl
    {
        public CLSSettingView()
        {
            InitializeComponent();

            // The folder comes from the process's main module, not the working directory.
            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)
                , "Resource", "IMG", "CLSSetting.gif");
        }
    }
}
