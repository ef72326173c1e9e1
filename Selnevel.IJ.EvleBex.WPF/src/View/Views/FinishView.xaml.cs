/*
 * When the finish screen loads, it widens endButton to 239 units if its laid-out width is smaller
 * and then gives it keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using EvleBex.Common.Consts;
using EvleBex.CrossModel.ZKUtility;


using Selnevel.IJ.EvleBex.WPF.View.ViewUtility;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// FinishView.xaml の相互作用ロジック
	/// </summary>
	public partial class FinishView : UserControl
	{
		public FinishView()
		{
			InitializeComponent();
			this.Loaded += FinishView_Loaded;
		}

		/// <summary>
		/// This runs on Loaded because ActualWidth is only set after layout: a button laid out 180
		/// wide gets Width 239, while one 260 wide is left as it is.
		/// </summary>
		private void FinishView_Loaded(object sender, RoutedEventArgs e)
		{
			// 一部の言語で EndButton のコンテントが表示されない不具合への対応。
			if (endButton.ActualWidth < 239)
			{
				// 理由はわからないが幅を指定してやると表示されるようになったので、その対応。
				endButton.Width = 239;
			}

			// いいえ（完了画面を閉じる）にフォーカス移動
			Keyboard.Focus(endButton);
		}
	}
}
