/*
 * Shows the connecting animation while a network printer connection is checked, loading
 * Resource\IMG\PrinterConnecting.gif from the folder of the running executable when the view is
 * constructed.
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
	/// ConnectionCheckForNWPrinterView.xaml の相互作用ロジック
	/// </summary>
	public partial class ConnectionCheckForNWPrinterView : UserControl
	{
		public ConnectionCheckForNWPrinterView()
		{
			InitializeComponent();
			
			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// Building the path from the executable's own folder keeps it independent of the
			// current directory: C:\Setup\Setup.exe gives
			// C:\Setup\Resource\IMG\PrinterConnecting.gif.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\PrinterConnecting.gif");
		}
	}
}
