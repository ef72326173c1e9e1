/*
 * Gives keyboard focus to the msg element once the view has loaded, so key input reaches it
 * without a click first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// EspView.xaml の相互作用ロジック
	/// </summary>
	public partial class EspView : UserControl
	{
		public EspView()
		{
			InitializeComponent();
			this.Loaded += EspView_Loaded;
		}

		private void EspView_Loaded(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(msg);
		}
	}
}
