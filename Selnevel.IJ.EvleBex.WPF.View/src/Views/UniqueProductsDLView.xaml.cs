using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summery>
    /// UniqueProductsDLView.xaml の相互作用ロジック
    /// </summery>
    public partial class UniqueProductsDLView : UserControl
    {
        #region Constructor

        /// <summery>
        /// UniqueProductsDLView
        /// </summery>
        public UniqueProductsDLView()
        {
            //リソースXAMLを読込む
            this.InitializeComponent();

            // GIF画像のパス設定
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF", "Download.gif");
        }
        #endregion Constructor
    }
}
