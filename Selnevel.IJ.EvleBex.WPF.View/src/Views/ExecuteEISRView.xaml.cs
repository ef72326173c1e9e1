/*
 * Displays the Processing.gif animation from the Resource\IMG folder beside the running
 * executable; the full path is resolved once, when the view is constructed.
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
	/// ExecuteEISRView.xaml の相互作用ロジック
	/// </summary>
	public partial class ExecuteEISRView : UserControl
	{
		public ExecuteEISRView()
		{
			InitializeComponent();

			// XmlもしくはModel側で設定すると
			// カレントディレクトリによってはパスが見つからなくなるので適宜変更する事
			var exePath = Process.GetCurrentProcess().MainModule.FileName;
			var exeDir = System.IO.Path.GetDirectoryName(exePath);
			// This must follow InitializeComponent, which creates gifAnimation; before that call
			// the field is still null.
			gifAnimation.AnimationPath = System.IO.Path.Combine(exeDir, @"Resource\IMG\Processing.gif");

		}
	}
}
