/*
 * The code-behind only calls InitializeComponent, which builds the elements declared in this
 * view's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// InductionToTRLView.xaml の相互作用ロジック
	/// </summary>
	public partial class InductionToTRLView : UserControl
	{
		public InductionToTRLView()
		{
			InitializeComponent();
		}
	}
}
