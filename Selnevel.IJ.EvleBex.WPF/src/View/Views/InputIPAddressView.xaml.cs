/*
 * Decides whether the wizard's Next button should be enabled and exposes that as the bindable
 * NextBtnState property. Every text change in the IPv4, IPv6 or host box, and every radio button
 * check, runs one of two tests. IPv4 text must be four dot-separated groups of one to three
 * digits. IPv6 and host text only has to be non-empty. Each result overwrites NextBtnState, so the
 * latest event decides the state, and keyboard focus starts on the IPv4 radio button.
 */
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
	/// <summary>
	/// InputIPAddressView.xaml の相互作用ロジック
	/// </summary>
	public partial class InputIPAddressView : DirectionFocusUserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Backing field for NextBtnState; it starts false, so Next stays disabled until a handler
		/// finds usable input.
		/// </summary>
		private bool nextBtnState = false;

		public InputIPAddressView()
		{
			InitializeComponent();

			// Focus is set on Loaded rather than here because the radio button must be in the
			// loaded visual tree to accept keyboard focus.
			this.Loaded += InputIPAddressView_Loaded;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// メインウインドウのダイアログボタン『次へ』の有効無効を、プロパティ change notifileキャッチして切り替える場合は
		/// このprivateメンバ変数nextBtnStateを操作する事
		/// </summary>
		public bool NextBtnState
		{
			get { return nextBtnState; }
			set
			{
				// Writes go through BindingHelper.SetProperty together with this view's
				// PropertyChanged event, so state changes should use this setter rather than
				// assigning the field directly.
				BindingHelper.SetProperty<bool>(ref nextBtnState, value, this.PropertyChanged, this);
			}
		}

		/// <summary>
		/// 編集エリアに文字が入力された事にキャッチして実行されるイベント。
		/// IPv4入力エリアに文字が入力された場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Str_IPv4_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.UpdateEnableNextBtnForIPv4();
		}

		/// <summary>
		/// 編集エリアに文字が入力された事にキャッチして実行されるイベント。
		/// IPv6入力エリアに文字が入力された場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Str_IPv6_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Only the IPv6 box's own text is tested, so typing there re-evaluates Next from that
			// text alone.
			this.UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
		}

		/// <summary>
		/// 編集エリアに文字が入力された事にキャッチして実行されるイベント。
		/// Host入力エリアに文字が入力された場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Str_Host_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
		}

		/// <summary>
		/// ラジオボタンIpv4がチェックされた場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Rd_IPv4_Checked(object sender, RoutedEventArgs e)
		{
			// Checking a radio button re-runs the test for its own box: switching to IPv4 while
			// the IPv4 box holds 1.2.3 disables Next, even if the IPv6 box had text.
			this.UpdateEnableNextBtnForIPv4();
		}

		/// <summary>
		/// ラジオボタンIpv6がチェックされた場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Rd_IPv6_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
		}

		/// <summary>
		/// ラジオボタンHostがチェックされた場合のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Rd_Host_Checked(object sender, RoutedEventArgs e)
		{
			this.UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
		}

		/// <summary>
		/// IP v4 に関するイベントは頻発するため、
		/// その処理だけ軽く判定する方法。
		/// </summary>
		private void UpdateEnableNextBtnForIPv4()
		{
			// The empty test short-circuits, so a null Text never reaches Regex.IsMatch, which
			// throws on null input.
			this.NextBtnState = !string.IsNullOrEmpty(Str_IPv4.Text) && IsIpv4Address(Str_IPv4.Text);
		}

		/// <summary>
		/// IP v6 とHostに関するイベントは頻発するため、
		/// その処理だけ軽く判定する方法。
		/// </summary>
		/// <param name="str"></param>
		private void UpdateEnableNextBtnForIPv6AndHost(string str)
		{
			// Only emptiness is checked here: any text, for example printer01, enables Next, and
			// an empty box disables it.
			this.NextBtnState = !string.IsNullOrEmpty(str);
		}

		/// <summary>
		/// IPv4として正しいかどうか調べます
		/// 形式に合って居ないと偽
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private static bool IsIpv4Address(string str)
		{
			if (Regex.IsMatch(str, "^([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})$"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// [IntoductionID_Install_NetworkMachineSetting_IPaddressSelect.pptx0012]
		///  表示された時にIPv4のラジオボタンにフォーカスさせる
		/// </summary>
		private void InputIPAddressView_Loaded(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(Rd_IPv4);
		}
	}
}
