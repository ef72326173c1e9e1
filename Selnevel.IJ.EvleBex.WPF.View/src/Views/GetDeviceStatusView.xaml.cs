/*
 * Shows the Processing.gif animation during the device status step, resolving
 * Resource\IMG\Processing.gif against the folder of the running executable when the view is built.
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
	/// GetDeviceStatusView.xaml の相互作用ロジック
	/// </summary>
	public partial class GetDeviceStatusView : UserControl
	{
		public GetDeviceStatusView()
		{
			InitializeComponent();

			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// For example, an executable in C:\Setup yields C:\Setup\Resource\IMG\Processing.gif;
			// a relative path would instead depend on the current directory.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\Processing.gif");

		}
	}
}
