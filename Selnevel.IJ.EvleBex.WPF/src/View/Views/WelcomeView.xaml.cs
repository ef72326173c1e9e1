/*
 * Welcome page code-behind: after loading, the start button is widened to at least 239 units and
 * gets keyboard focus.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.EvleBex.WPF.View.Converter;
using Selnevel.IJ.EvleBex.WPF.View.Helper;
using Selnevel.IJ.EvleBex.WPF.View.MyUserControl;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// WelcomeView.xaml の相互作用ロジック
	/// </summary>
	public partial class WelcomeView : UserControl
	{
		public WelcomeView()
		{
			this.InitializeComponent();
			this.Loaded += WelcomeView_Loaded;
		}

		private void WelcomeView_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// ActualWidth is set by layout, so it is checked on Loaded; for example, 180 becomes
			// 239, while 260 is left alone.
			if (startButton.ActualWidth < 239.0)
			{
				startButton.Width = 239.0;
			}
			Keyboard.Focus(startButton);
		}
	}
}
