/*
 * Shows the success animation after a network printer connection check, pointing gifAnimation at
 * Resource\IMG\SuccessConnect.gif in the folder of the running executable as the view is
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
	/// ConnectionCheckForNWPrinterSuccessView.xaml の相互作用ロジック
	/// </summary>
	public partial class ConnectionCheckForNWPrinterSuccessView : UserControl
	{
		public ConnectionCheckForNWPrinterSuccessView()
		{
			InitializeComponent();

			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// MainModule.FileName gives the executable's full path, and GetDirectoryName strips
			// the file name: C:\Setup\Setup.exe leads to C:\Setup\Resource\IMG\SuccessConnect.gif.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\SuccessConnect.gif");

		}
	}
}
