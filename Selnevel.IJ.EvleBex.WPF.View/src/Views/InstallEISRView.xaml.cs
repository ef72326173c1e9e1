/*
 * Shows the Processing.gif animation while this step runs; the image path is built from the
 * running executable's folder, so it does not depend on the current directory.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Diagnostics;
using System.IO;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// InstallEISRView.xaml の相互作用ロジック
	/// </summary>
	public partial class InstallEISRView : UserControl
	{
		public InstallEISRView()
		{
			InitializeComponent();

			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// InitializeComponent must come first, since it creates gifAnimation; for example,
			// C:\Setup\Setup.exe resolves to C:\Setup\Resource\IMG\Processing.gif.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\Processing.gif");

		}
	}
}
