/*
 * Puts keyboard focus on the msg element whenever this view finishes loading, so key input reaches
 * the text without a click first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// EulaView.xaml の相互作用ロジック
	/// </summary>
	public partial class EulaView : UserControl
	{
		public EulaView()
		{
			InitializeComponent();
			// Focus is deferred to Loaded because an element must be in the loaded visual tree
			// before it can take keyboard focus.
			this.Loaded += EulaView_Loaded;
		}

		/// <summary>
		/// 本ビューがロードされたとき、EULAテキストボックスにフォーカスを持たせる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EulaView_Loaded(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(msg);
		}
	}
}
