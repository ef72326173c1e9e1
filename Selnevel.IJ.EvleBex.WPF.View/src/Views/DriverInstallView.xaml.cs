/*
 * Shows the driver download screen's animation: once the elements exist, gifAnimation is pointed
 * at Resource\IMG\Download.gif in the folder that holds the running executable.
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
	/// DriverInstallView.xaml の相互作用ロジック
	/// </summary>
	public partial class DriverInstallView : UserControl
	{
		public DriverInstallView()
		{
			InitializeComponent();

			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// For example, an executable at C:\Setup\Setup.exe gives
			// C:\Setup\Resource\IMG\Download.gif, whatever the current directory is.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\Download.gif"); ;
		}
	}
}
