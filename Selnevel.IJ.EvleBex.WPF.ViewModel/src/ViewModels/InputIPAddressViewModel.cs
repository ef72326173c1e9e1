/*
 * Lets the user enter a printer address as IPv4, IPv6 or a host name and stores it in the
 * connection use case's IP search info. On construction, an address already saved there is loaded
 * back into the matching field and the selected type, so revisiting the screen shows the earlier
 * input. Going next writes the field for the selected type into the search info, and going back
 * clears that info. The selected type is held as view state, with IPv4 as the fallback value.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// IPアドレス入力画面
    /// </summary>
    public class InputIPAddressViewModel : EvleBexViewModelBase
    {
        private readonly IMSetupConnectionUseCase msUseCase;

        /// <summary>
        /// Read from the use case once, in the constructor. It is null when the use case or its
        /// IPSearchInfo is null.
        /// </summary>
        private readonly IMSetupIPSearchInfo msIPSearch;

        /// <summary>
        /// 選択されている検索種別
        /// </summary>
        private IPSearchType selectedIPSearchType;
        
        /// <summary>
        /// Gets or sets the IPv4Address
        /// </summary>
        public string IPv4Address { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the IPv6Address
        /// </summary>
        public string IPv6Address { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the Hostname
        /// </summary>
        public string Hostname { get; set; } = string.Empty;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InputIPAddressViewModel"/> class.
        /// </summary>
        public InputIPAddressViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.CanBeDisabled, ExitButtonState.CanBeDisabled)
        {
            this.msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.msIPSearch = this.msUseCase?.IPSearchInfo;

            // Only a non-empty address with a type other than Empty is restored. Otherwise the
            // three fields keep their empty defaults.
            if (!string.IsNullOrEmpty(this.msIPSearch?.Address)
                && this.msIPSearch?.IpSearchType != IPSearchType.Empty)
            {
                this.UpdateViewIPSearchInfo(this.msIPSearch);
            }

            this.PreNextProcess = () =>
            {
                // Returns true after saving, so this step does not hold back navigation.
                this.UpdateEvleBexIPSearchInfo();

                return true;
            };

            this.PreBackProcess = () =>
            {
                // The search info captured at construction is cleared before going back, and the
                // result true lets navigation continue.
                this.msIPSearch.ClearIPSearchInfo();

                return true;
            };

            this.OpenWebManualCommand = RegisterCommand(() =>
            {
                // ユーザーマニュアルを開く
                this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_IPSearch, true);
            }, nameof(this.OpenWebManualCommand), ViewCommandType.Type6);
        }

        /// <summary>
        /// Gets or sets the SelectedIPSearchType
        /// </summary>
        public IPSearchType SelectedIPSearchType
        {
            get
            {
                // IPv4 is passed as the fallback value for the view-state read.
                return GetViewStateProperty(ref this.selectedIPSearchType, IPSearchType.IPv4);
            }

            set
            {
                SetViewStateProperty(ref this.selectedIPSearchType, value);
            }
        }

        /// <summary>
        /// Gets or sets the OpenWebManualCommand
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// 入力されたIPアドレス情報を保存する
        /// </summary>
        private void UpdateEvleBexIPSearchInfo()
        {
            var tmpAddress = string.Empty;
            // Only the field that matches the selected type is saved. For example, with Hostname
            // selected and IPv4Address also filled, only Hostname is sent. A type outside these
            // three cases sends the empty string.
            switch (this.SelectedIPSearchType)
            {
                case IPSearchType.IPv4:
                    tmpAddress = this.IPv4Address;
                    break;

                case IPSearchType.IPv6:
                    tmpAddress = this.IPv6Address;
                    break;

                case IPSearchType.Hostname:
                    tmpAddress = this.Hostname;
                    break;
            }
            // Reads IPSearchInfo from the use case again rather than using the msIPSearch field.
            this.msUseCase.IPSearchInfo.UpdateIPSearchInfo(tmpAddress, this.SelectedIPSearchType);
        }
        
        /// <summary>
        /// ViewのIPアドレス情報更新
        /// </summary>
        private void UpdateViewIPSearchInfo(IMSetupIPSearchInfo msIPSearch)
        {
            // The type is set before the address check, so the selection follows the saved info
            // even if its address turns out to be empty.
            this.SelectedIPSearchType = msIPSearch.IpSearchType;

            if (!string.IsNullOrEmpty(msIPSearch?.Address) &&
                msIPSearch?.IpSearchType != IPSearchType.Empty)
            {
                // Each case fills just one field. Empty or any other type leaves all three fields
                // unchanged.
                switch (msIPSearch?.IpSearchType)
                {
                    case IPSearchType.IPv4:
                        this.IPv4Address = msIPSearch?.Address;
                        break;
                    case IPSearchType.IPv6:
                        this.IPv6Address = msIPSearch?.Address;
                        break;
                    case IPSearchType.Hostname:
                        this.Hostname = msIPSearch?.Address;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
