/*
 * Loads the view and points its animation control at CLSStart.gif in Resource\IMG beside the
 * running executable, so the path does not depend on the working directory.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// CLSConnectionStartView.xaml の相互作用ロジック
    /// </summary>
    public partial class CLSConnectionStartView : UserControl
    {
        public CLSConnectionStartView()
        {
            InitializeComponent();

            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)
                , "Resource", "IMG", "CLSStart.gif");
        }
    }
}
