/*
 * Code-behind for a Yes/No radio-button page that exposes a Next state through change
 * notification. NextBtnState keeps its value in nextBtnState and raises PropertyChanged through
 * BindingHelper.SetProperty. The radio Checked handlers route through UpdateEnableNextBtn, and
 * once the control is loaded, keyboard focus moves to the Yes radio button.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Views;

using Selnevel.IJ.EvleBex.WPF.ViewModel;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summery>
    /// WCKeyCheckView.xaml の相互作用ロジック
    /// </summery>
    public partial class WCKeyCheckView : DirectionFocusUserControl, INotifyPropertyChanged
    {
        #region Variable
        /// <summary>
        ///  6.4　『次へ』ボタンの有効/無効状態
        /// </summary>
        private bool nextBtnState;
        #endregion Variable

        #region Constructor

        /// <summary>
        /// <see cref="WCKeyCheckView"/>クラスの新しいインスタンスを初期化します
        /// </summary>
        public WCKeyCheckView()
        {
            //リソースXAMLを読込む
            this.InitializeComponent();

            // KeyboardFocus - Yse
            this.Loaded += this.WCKeyCheckView_Loaded;
        }

        #endregion Constructor

        #region ProptyChanged
        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///  Next ボタン　状態を取得または設定する
        /// </summary>
        public bool NextBtnState
        {
            get
            {
                return this.nextBtnState;
            }

            set
            {
                // BindingHelper.SetProperty receives the backing field by reference, the handler
                // and this as sender, so the field update and any notification happen in one call.
                BindingHelper.SetProperty(ref this.nextBtnState, value, this.PropertyChanged, this);
            }
        }
        #endregion ProptyChanged

        #region Method

        /// <summary>
        /// Nextボタン状態更新用
        /// </summary>
        /// <param name="isEnableBtn">状態</param>
        private void UpdateEnableNextBtn(bool isEnableBtn)
        {
            // The comparison skips the setter when the value already matches, so checking a radio
            // button again leaves NextBtnState untouched.
            if (this.NextBtnState != isEnableBtn)
            {
                this.NextBtnState = isEnableBtn;
            }
        }
        #endregion Method

        #region Event Handler
        private void RadioButton_Checked_Yes(object sender, RoutedEventArgs e)
        {
            // nextBtnState starts false, so NextBtnState stays false until one of the Checked
            // handlers runs.
            this.UpdateEnableNextBtn(true);
        }

        private void RadioButton_Checked_No(object sender, RoutedEventArgs e)
        {
            this.UpdateEnableNextBtn(true);
        }

        private void WCKeyCheckView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set on Loaded rather than in the constructor because the radio button must
            // be in a loaded visual tree before Keyboard.Focus can move focus to it.
            Keyboard.Focus(this.yesRadioButon);
        }

        #endregion Event Handler
    }
}
