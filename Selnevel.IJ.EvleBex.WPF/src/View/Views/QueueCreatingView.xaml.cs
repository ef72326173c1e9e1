/*
 * Nothing happens here beyond InitializeComponent, which builds the elements this view's XAML
 * declares.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// QueueCreatingView.xaml の相互作用ロジック
	/// </summary>
	public partial class QueueCreatingView : UserControl
	{
		public QueueCreatingView()
		{
			InitializeComponent();
		}
	}
}
