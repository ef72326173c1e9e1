/*
 * The code-behind adds nothing beyond InitializeComponent, which builds the elements declared in
 * this view's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// SearchPrinterAfterDriverInstallView.xaml の相互作用ロジック
	/// </summary>
	public partial class SearchPrinterAfterDriverInstallView : UserControl
	{
		public SearchPrinterAfterDriverInstallView()
		{
			InitializeComponent();
		}
	}
}
