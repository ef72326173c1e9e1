/*
 * Tracks whether a Next button should be enabled while the user picks between an IPv4 address, an
 * IPv6 address and a host name. Each radio check and each text change recomputes NextBtnState from
 * one text box. The IPv4 box must be non-empty and match a four-group dotted digit pattern. The
 * IPv6 and host boxes only need to be non-empty. NextBtnState is published through PropertyChanged
 * so markup can bind to it, and focus starts on the IPv4 radio button.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    public partial class InputIPAddressView : DirectionFocusUserControl, INotifyPropertyChanged
    {
        public InputIPAddressView()
        {
            this.InitializeComponent();
            Loaded += InputIPAddressView_Loaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private bool nextBtnState;
        /// <summary>
        /// Bindable flag, set through BindingHelper.SetProperty with this instance's
        /// PropertyChanged handler and the property name.
        /// </summary>
        public bool NextBtnState
        {
            get { return this.nextBtnState; }
            set { Common.Utility.BindingHelper.SetProperty(ref this.nextBtnState, value, this.PropertyChanged, this, "NextBtnState"); }
        }

        private void Str_IPv4_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateEnableNextBtnForIPv4();
        }

        private void Str_IPv6_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
        }

        private void Str_Host_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
        }

        private void Rd_IPv4_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtnForIPv4();
        }

        private void Rd_IPv6_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_IPv6.Text);
        }

        private void Rd_Host_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEnableNextBtnForIPv6AndHost(Str_Host.Text);
        }

        private void UpdateEnableNextBtnForIPv4()
        {
            // IsNullOrEmpty is tested first, so null or empty text yields false without running
            // the regex.
            NextBtnState = !string.IsNullOrEmpty(Str_IPv4.Text)
                && IsIpv4Address(Str_IPv4.Text);
        }

        private void UpdateEnableNextBtnForIPv6AndHost(string str)
        {
            // Any non-empty text counts here; no format check is made.
            NextBtnState = !string.IsNullOrEmpty(str);
        }

        private static bool IsIpv4Address(string str)
        {
            if (Regex.IsMatch(str, @"^([0-9]{1,3})\.([0-9]{1,3})\.([0-9]{1,3})\.([0-9]{1,3})$"))
            {
                return true;
            }
            return false;
        }

        private void InputIPAddressView_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(Rd_IPv4);
        }
    }
}
