/*
 * Asks a yes/no question with two radio buttons and enables the next button once either one is
 * checked. The enabled state lives in NextBtnState, whose setter goes through SetProperty with
 * this view's PropertyChanged event, so anything bound to it gets notified. When the view loads,
 * keyboard focus goes to the Yes radio button.
 */
using Selnevel.IJ.Setup.AppModel.Log;
using Selnevel.IJ.Setup.Utility;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WCKeyCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class WCKeyCheckView : DirectionFocusUserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts false, so the next button stays off until the user checks a radio button.
        /// </summary>
        private bool nextBtnState = false;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the next button state
        /// </summary>
        public bool NextBtnState
        {
            get
            {
                return this.nextBtnState;
            }

            set
            {
                this.SetProperty(ref this.nextBtnState, value, this.PropertyChanged);
            }
        }

        public WCKeyCheckView()
        {
            InitializeComponent();

            this.Loaded += this.WCKeyCheckView_Loaded;
        }

        /// <summary>
        /// Update Enable Next Button
        /// </summary>
        /// <param name="isEnableBtn"><value>true</value> Enable Next Button</param>
        private void UpdateEnableNextBtn(bool isEnableBtn)
        {
            // Assigns only when the value differs, so checking a second radio button after the
            // first raises no extra change through this path.
            if (this.NextBtnState != isEnableBtn)
            {
                this.NextBtnState = isEnableBtn;
            }
        }

        /// <summary>
        /// 指定事件Checked时的处理
        /// </summary>
        /// <param name="sender">する側。</param>
        /// <param name="e">引数。</param>
        private void RadioButton_Checked_Yes(object sender, RoutedEventArgs e)
        {
            this.UpdateEnableNextBtn(true);
        }

        /// <summary>
        /// 指定事件Checked时的处理
        /// </summary>
        /// <param name="sender">する側。</param>
        /// <param name="e">引数。</param>
        private void RadioButton_Checked_No(object sender, RoutedEventArgs e)
        {
            // No enables the button exactly as Yes does; neither handler records which answer was
            // picked.
            this.UpdateEnableNextBtn(true);
        }

        /// <summary>
        /// 指定事件Loaded时的处理
        /// </summary>
        /// <param name="sender">する側。</param>
        /// <param name="e">引数。</param>
        private void WCKeyCheckView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set in Loaded because the radio button must be in a loaded tree before
            // Keyboard.Focus can take it.
            Keyboard.Focus(this.yesRadioButon);
        }
    }
}
