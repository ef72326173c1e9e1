/*
 * Shows a download animation, reading Download.gif from the Resource/IMG folder beside the running
 * executable rather than from the working directory.
 */
using System.IO;
using System.Windows.Controls;
using System.Diagnostics;
using Selnevel.IJ.Setup.AppModel.Log;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// UniqueProductsDLView.xaml 的交互逻辑
    /// </summary>
    public partial class UniqueProductsDLView : UserControl 
    {
        public UniqueProductsDLView()
        {
            InitializeComponent();
            // The path is set once in the constructor, so the GIF file must exist at startup for
            // the animation to appear.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "Download.gif");
        }
    }
}
