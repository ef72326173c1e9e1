using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// ViewModel of CLSConnection
    /// </summary>
    public class CLSConnectionViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// min wait time on auto password check (ms)
        /// </summary>
        private const int MinWaitTimeForAutoPassCheck = 3000;

        /// <summary>
        /// These counters are static, so they persist across instances of this view model for the
        /// life of the process; only manualOpenCount is ever reset.
        /// </summary>
        private static int passwordErrorCount;
        private static int passwordFormatErrorCount;
        private static int manualOpenCount;

        private readonly IMSetupConnectionUseCase msUseCase;
        private bool isSuccessStartup;
        private SelectSsidErrorState errorState;
        private IMSetupAccessPoint selectedAccessPoint;
        private bool isCheckingPassword;
        private bool isInputPasswordNextButtonEnable;
        private bool isSelectSSIDNextButtonEnable;
        private CommandExecutor executedShowPopupCommand;
        private string apPassword = string.Empty;

        #region Initialize
        /// <summary>
        /// immediately start AP search after entering this VM
        /// </summary>
        /// <param name="objectArgs">Precondition info</param>
        public CLSConnectionViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip)
        {
            msUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // Reaching the target AP skips SSID selection and auto-navigates, the same path taken
            // when the AP search fails at startup.
            this.ActionAtApSearchSuccess = () => this.AutoNavigateCommand.Execute();

            this.StartupProcess = () =>
            {
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_start);
                // On any result other than AcceptContinue the CLS link is torn down and the
                // previous AP restored, and isSuccessStartup stays false so OnNavigatedAsync
                // navigates straight on.
                var result = msUseCase.ConnectAndApSearchByPrinter();

                if (result == ViewProcessResult.AcceptContinue)
                {
                    isSuccessStartup = true;
                }
                else
                {
                    msUseCase.DisconnectClsAndReconnectAp();
                }

                return result;
            };

            this.InnerShowApSearchFailPopupCommand = this.RegisterInnerCommand(() => ShowPopupDialog(PopupType.SelectSsidApSearch), nameof(InnerShowApSearchFailPopupCommand), ViewCommandType.ShowPopup);
            this.InnerShow5GHzWarningPopupCommand = this.RegisterInnerCommand(() => ShowPopupDialog(PopupType.SelectSsid5GHz), nameof(InnerShow5GHzWarningPopupCommand), ViewCommandType.ShowPopup);
            this.InnerShowNotConnectedSsidPopupCommand = this.RegisterInnerCommand(() => ShowPopupDialog(PopupType.SelectSsidNotConnected), nameof(InnerShowNotConnectedSsidPopupCommand), ViewCommandType.ShowPopup);
            this.InnerShowAutoPassCheckCommand = this.RegisterInnerCommand(() => ShowPopupDialog(PopupType.SsidAutoPasswordCheck), nameof(InnerShowAutoPassCheckCommand), ViewCommandType.ShowPopup);
            this.InnerShowInputPasswordCommand = this.RegisterInnerCommand(() =>
            {
                // Opening the password popup restarts the manual-open count, so the recorded value
                // covers only the current popup session.
                manualOpenCount = 0;
                this.ManualOpenCount?.UpdateByValue(manualOpenCount);
                ShowPopupDialog(PopupType.InputPassword);
            }, nameof(InnerShowInputPasswordCommand), ViewCommandType.ShowPopup);

            // pass through after (do not select ssid)
            this.OtherSelectionButtonCommand = this.RegisterCommand(() =>
            {
                this.IsSelectSSID?.UpdateByValue(false);
                this.SetAppAnalyzeEvent();
                this.GoToNext();
            }, nameof(OtherSelectionButtonCommand), ViewCommandType.Next);

            // ssid selection ok
            this.SelectSSIDNextButtonCommand = this.RegisterCommand(() =>
            {
                this.IsSelectSSID?.UpdateByValue(true);
                // SelectedAccessPoint is dereferenced without a null check; the Next button is
                // only enabled once the setter has run with a non-null selection.
                this.SelectSsidEncrypt.UpdateByValue(this.SelectedAccessPoint.Authentication);
                this.SelectSsidSignal.UpdateByValue(this.SelectedAccessPoint.SignalLevel);
                this.SetAppAnalyzeEvent();
                SsidPopupNextProcess();
            }, nameof(SelectSSIDNextButtonCommand), ViewCommandType.PopupButton);

            // next in pw input popup
            this.InputPasswordNextButtonCommand = this.RegisterCommand(() =>
            {
                PasswordPopupNextProcess();
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_select_ssid_check);
            }, nameof(InputPasswordNextButtonCommand), ViewCommandType.PopupButton);

            this.BackToSSIDSelectionButtonCommand = this.RegisterCommand(() =>
            {
                // Records NotInputPassword only when no check result was stored yet, so an earlier
                // format or password error is not overwritten by backing out.
                if (!((InputPaswordCheckResult?)UsageInfoCollector.ExtractUsageInfoValue("SsidCheck")).HasValue)
                {
                    SsidCheck.UpdateByValue(InputPaswordCheckResult.NotInputPassword);
                }

                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_select_ssid_check);
                PasswordPopupBackProcess();
            }, nameof(BackToSSIDSelectionButtonCommand), ViewCommandType.PopupButton);

            // go to cls fail if connect error to cls
            this.InnerGotoClsFailCommand = this.RegisterInnerCommand(() => this.GoToNext(), nameof(InnerGotoClsFailCommand), ViewCommandType.Next);

            this.OpenWebManualCommand = this.RegisterCommand(() =>
            {
                this.msUseCase.OpenWebViaBrowser(WebManualType.WEB_UnknownPassword, false);
                // The compound assignment increments the static field and records the new value,
                // e.g. a third open records 3.
                this.ManualOpenCount?.UpdateByValue(manualOpenCount += 1);
            }, nameof(OpenWebManualCommand), ViewCommandType.OpenWebManual);

            this.SetAppAnalyzeEvent = () =>
            {
                bool? isSelectSsidInfo = (bool?)UsageInfoCollector.ExtractUsageInfoValue("IsSelectSSID");
                // A missing IsSelectSSID value counts as skipped, the same as false.
                if (isSelectSsidInfo != null && (bool)isSelectSsidInfo)
                {
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_ssidselect);
                }
                else
                {
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_ssidselectskip);
                }
            };

            this.SetAppAnalyzePopupEvent = () =>
            {
                GetAppAnalyzePopupName();
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);
            };
        }

        #region Accessor
        /// <summary>
        /// Gets or sets Command for showing Selection Ap Search Fail popup window
        /// </summary>
        public CommandExecutor InnerShowApSearchFailPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for showing Selection 5GHz Warning popup window
        /// </summary>
        public CommandExecutor InnerShow5GHzWarningPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for showing Not Connected Ssid popup window
        /// </summary>
        public CommandExecutor InnerShowNotConnectedSsidPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for closing popup window with other selection button
        /// </summary>
        public CommandExecutor OtherSelectionButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for closing popup window with ssid selection button
        /// </summary>
        public CommandExecutor SelectSSIDNextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for closing popup window with input password next button
        /// </summary>
        public CommandExecutor InputPasswordNextButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for backing to ssid selection
        /// </summary>
        public CommandExecutor BackToSSIDSelectionButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for going to cls fail
        /// </summary>
        public CommandExecutor InnerGotoClsFailCommand { get; set; }

        /// <summary>
        /// Gets the APs detected by printer, the strongest one per ssid and authentication
        /// </summary>
        public ObservableCollection<IMSetupAccessPoint> DetectedAccessPoints => new ObservableCollection<IMSetupAccessPoint>(
            this.msUseCase.ApsDetectedByPrinter
                .GroupBy(ap => new { ap.Ssid, ap.Authentication })
                .Select(gp => gp.OrderByDescending(ap => ap.SignalLevel).FirstOrDefault())
                .OrderByDescending(ap => ap.SignalLevel));

        /// <summary>
        /// Gets UsageInfo of PasswordErrorCount
        /// </summary>
        public IUsageInfo PasswordErrorCount { get; } = new UsageInfo("PasswordErrorCount");

        /// <summary>
        /// Gets UsageInfo of PasswordFormatErrorCount
        /// </summary>
        public IUsageInfo PasswordFormatErrorCount { get; } = new UsageInfo("PasswordFormatErrorCount");

        /// <summary>
        /// Gets UsageInfo of IsConnectAutoPW
        /// </summary>
        public IUsageInfo IsConnectAutoPW { get; } = new UsageInfo("IsConnectAutoPW");

        /// <summary>
        /// Gets UsageInfo of ManualOpenCount
        /// </summary>
        public IUsageInfo ManualOpenCount { get; } = new UsageInfo("ManualOpenCount");

        /// <summary>
        /// Gets UsageInfo of IsPushNextInputPassword
        /// </summary>
        public IUsageInfo IsPushNextInputPassword { get; } = new UsageInfo("IsPushNextInputPassword");

        /// <summary>
        /// Gets UsageInfo of IsSelectSSID
        /// </summary>
        public IUsageInfo IsSelectSSID { get; } = new UsageInfo("IsSelectSSID");

        /// <summary>
        /// Gets UsageInfo of SsidCheck
        /// </summary>
        public IUsageInfo SsidCheck { get; } = new UsageInfo("SsidCheck");

        /// <summary>
        /// Gets UsageInfo of SelectSsidEncrypt
        /// </summary>
        public IUsageInfo SelectSsidEncrypt { get; } = new UsageInfo("SelectSsidEncrypt");

        /// <summary>
        /// Gets UsageInfo of SelectSsidSignal
        /// </summary>
        public IUsageInfo SelectSsidSignal { get; } = new UsageInfo("SelectSsidSignal");

        /// <summary>
        /// Gets UsageInfo of IsExistGroupedAP
        /// </summary>
        public IUsageInfo IsExistGroupedAP { get; } = new UsageInfo("IsExistGroupedAP");

        /// <summary>
        /// Gets or sets SetAppAnalyzeEvent
        /// </summary>
        public Action SetAppAnalyzeEvent { get; set; }

        /// <summary>
        /// Gets or sets SetAppAnalyzePopupEvent
        /// </summary>
        public Action SetAppAnalyzePopupEvent { get; set; }
        #endregion
        #endregion

        #region Databind Accessor

        /// <summary>
        /// specify the ap from ap detected by printer
        /// </summary>
        public IMSetupAccessPoint SelectedAccessPoint
        {
            // Setting this property enables the Next button only for a non-null selection;
            // PasswordPopupBackProcess also disables it after clearing the selection.
            get => this.selectedAccessPoint;
            set
            {
                this.SetViewStateProperty(ref this.selectedAccessPoint, value);
                this.IsSelectSSIDNextButtonEnable = value != null;
            }
        }

        /// <summary>
        /// Gets or sets selection index of error state
        /// </summary>
        public SelectSsidErrorState ErrorState
        {
            get => this.errorState;
            set => this.SetViewStateProperty(ref this.errorState, value);
        }

        /// <summary>
        /// password of ap that is detected in wlan module
        /// </summary>
        public string ApPassword
        {
            get => this.apPassword;
            set
            {
                SetProperty(ref this.apPassword, value);
                // The password Next button is enabled only for a non-empty password; format checks
                // happen later in PasswordPopupNextProcess.
                IsInputPasswordNextButtonEnable = !string.IsNullOrEmpty(this.apPassword);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether CLS VM is running into pw check process
        /// </summary>
        public bool IsCheckingPassword
        {
            get => this.isCheckingPassword;
            set => this.SetViewStateProperty(ref this.isCheckingPassword, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether input the password then enable the okay button
        /// </summary>
        public bool IsInputPasswordNextButtonEnable
        {
            get => this.isInputPasswordNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isInputPasswordNextButtonEnable, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether pushed the okay button
        /// </summary>
        public bool IsSelectSSIDNextButtonEnable
        {
            get => this.isSelectSSIDNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isSelectSSIDNextButtonEnable, value);
        }

        /// <summary>
        /// Gets or sets Command for opening web manual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
        #endregion

        /// <summary>
        /// Gets or sets Action after finding target AP
        /// </summary>
        public Action ActionAtApSearchSuccess { get; set; }

        /// <summary>
        /// Gets or sets Command for manually going to password input window
        /// </summary>
        public CommandExecutor InnerShowInputPasswordCommand { get; set; }

        /// <summary>
        /// Gets or sets Command for showing password check popup
        /// </summary>
        internal CommandExecutor InnerShowAutoPassCheckCommand { get; set; }

        #region VM lifecycle
        /// <summary>
        /// NavigatedToCall navigated to
        /// </summary>
        /// <returns>Task</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // when AP search was failed
            if (!this.isSuccessStartup)
            {
                // Startup failed, so no popup is shown and the flow moves on automatically.
                this.AutoNavigateCommand.Execute();
                return;
            }

            // when target AP was detected by printer and only one wifi nic is connected
            if (this.msUseCase.HasDetectedTargetApByPrinter && this.msUseCase.CountConnectedWifiNic == 1)
            {
                this.ActionAtApSearchSuccess?.Invoke();
            }
            else
            {
                ShowSSIDSelectPopupDialog();
            }
        }
        #endregion

        /// <summary>
        /// after checking popup, move to next screen
        /// </summary>
        public void PasswordPopupNextProcess()
        {
            // min wait time on Ap Check process
            var startTime = DateTime.Now;
            this.IsCheckingPassword = true;

            try
            {
                IsPushNextInputPassword?.UpdateByValue(true);
                // Analytics are sent before validation, so the page name reflects the ErrorState
                // left by the previous attempt.
                SetAppAnalyzePopupEvent();

                // Check Input Password on Wrong format.
                if (!this.msUseCase.CheckPasswordFormat(this.SelectedAccessPoint, this.ApPassword))
                {
                    SsidCheck.UpdateByValue(InputPaswordCheckResult.FailForPasswordFormatError);
                    this.ErrorState = SelectSsidErrorState.PasswordFormatError;
                    // Each early return still runs the finally block, so the minimum wait and the
                    // reset of the checking flag apply to failures as well.
                    this.PasswordFormatErrorCount?.UpdateByValue(passwordFormatErrorCount += 1);
                    return;
                }

                // check password correct or not
                if (!this.CheckSendSettingRequiredFormat())
                {
                    SsidCheck.UpdateByValue(InputPaswordCheckResult.FailForPasswordError);
                    this.ErrorState = SelectSsidErrorState.PasswordError;
                    this.PasswordErrorCount?.UpdateByValue(passwordErrorCount += 1);
                    return;
                }

                if (this.msUseCase.ConnectApToCLSPrinter())
                {
                    this.msUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                    // The entered password is stored on the selected AP object itself, which is
                    // shared with the use case.
                    this.msUseCase.ApSelectedForCls.EnteredPassword = this.ApPassword;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    // Connect WiFi OP Failed. For this situation, go to CLS Fail screen.
                    this.InnerGotoClsFailCommand.Execute();
                }
            }
            finally
            {
                // wait on time
                var elapsedTime = (DateTime.Now - startTime).TotalMilliseconds;
                // Example: with a 3000 ms setting and 1200 ms elapsed, the thread sleeps a further
                // 1800 ms; nothing sleeps once the setting is exceeded.
                if (elapsedTime < ViewModelSettings.WaitTimeForApPassCheck)
                {
                    Thread.Sleep(ViewModelSettings.WaitTimeForApPassCheck - Convert.ToInt32(elapsedTime));
                }

                this.IsCheckingPassword = false;

                manualOpenCount = 0;
                this.ManualOpenCount?.UpdateByValue(manualOpenCount);
            }
        }

        /// <summary>
        /// Show ssid selection popup
        /// </summary>
        private void ShowSSIDSelectPopupDialog()
        {
            // Popup priority: no connected adapter, then a frequency mismatch, then the generic
            // search-failure popup. The chosen command is remembered so the Back button can reopen
            // the same popup.
            if (this.msUseCase.CountConnectedWifiNic == 0)
            {
                this.InnerShowNotConnectedSsidPopupCommand.Execute();
                this.executedShowPopupCommand = this.InnerShowNotConnectedSsidPopupCommand;
            }
            else if (this.msUseCase.IsMismatchFrequency)
            {
                this.InnerShow5GHzWarningPopupCommand.Execute();
                this.executedShowPopupCommand = this.InnerShow5GHzWarningPopupCommand;
            }
            else
            {
                this.InnerShowApSearchFailPopupCommand.Execute();
                this.executedShowPopupCommand = this.InnerShowApSearchFailPopupCommand;
            }

            // DetectedAccessPoints keeps one AP per SSID and authentication pair, so a smaller
            // count than the raw list means duplicates were merged. Example: 5 raw APs reduced to
            // 4 sets the flag to true.
            if (this.DetectedAccessPoints.Count == this.msUseCase.ApsDetectedByPrinter.Count)
            {
                this.IsExistGroupedAP.UpdateByValue(false);
            }
            else
            {
                this.IsExistGroupedAP.UpdateByValue(true);
            }
        }

        /// <summary>
        /// select ssid popup
        /// </summary>
        private void SsidPopupNextProcess()
        {
            // min wait time on Ap Check process
            var startTime = DateTime.Now;
            // The auto-check popup is shown before the work starts; every branch below then
            // navigates or opens another popup while this method blocks for at least
            // MinWaitTimeForAutoPassCheck.
            this.InnerShowAutoPassCheckCommand.Execute();

            try
            {
                this.ErrorState = SelectSsidErrorState.Empty;

                // Open networks skip the password handling entirely and set no EnteredPassword.
                if (this.SelectedAccessPoint.Authentication == ApPassAuth.None)
                {
                    // no authentication, check cls connection directly
                    if (this.msUseCase.ClsConnectionCheck())
                    {
                        this.msUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                        this.InnerGotoNextCommand.Execute();
                    }
                    else
                    {
                        this.InnerGotoClsFailCommand.Execute();
                    }
                }
                else if (this.CheckAutoSendSettingRequiredFormat(out string autoPassword))
                {
                    if (this.msUseCase.ConnectApToCLSPrinter())
                    {
                        this.msUseCase.ApSelectedForCls = this.SelectedAccessPoint;
                        this.msUseCase.ApSelectedForCls.EnteredPassword = autoPassword;
                        this.InnerGotoNextCommand.Execute();
                    }
                    else
                    {
                        this.InnerGotoClsFailCommand.Execute();
                    }
                }
                else
                {
                    // open pw input popup
                    this.InnerShowInputPasswordCommand.Execute();
                }
            }
            finally
            {
                // wait on time
                var elapsedTime = (DateTime.Now - startTime).TotalMilliseconds;
                if (elapsedTime < MinWaitTimeForAutoPassCheck)
                {
                    Thread.Sleep(MinWaitTimeForAutoPassCheck - Convert.ToInt32(elapsedTime));
                }
            }
        }

        #region input password popup process
        /// <summary>
        /// set InputPassword popupl process
        /// </summary>
        private void PasswordPopupBackProcess()
        {
            IsPushNextInputPassword?.UpdateByValue(false);
            SetAppAnalyzePopupEvent();

            // The password and selection are cleared before the SSID popup reopens, so a stale
            // choice cannot be resubmitted.
            this.ApPassword = string.Empty;
            this.SelectedAccessPoint = null;
            this.IsSelectSSIDNextButtonEnable = false;

            // This field is null only when no selection popup has been shown yet, in which case
            // nothing reopens.
            this.executedShowPopupCommand?.Execute();
        }
        #endregion

        #region connect check
        /// <summary>
        /// pass phrase is empty, check ap is correct
        /// </summary>
        /// <param name="autoPassword">AP password</param>
        /// <returns>whether the connection with the auto password succeeded</returns>
        private bool CheckAutoSendSettingRequiredFormat(out string autoPassword)
        {
            // The out parameter must be assigned before the call that sets it again, and the
            // caller uses it only when the result is true.
            autoPassword = null;
            var result = this.msUseCase.ConnectApForAutoPasswordCheck(this.SelectedAccessPoint, out autoPassword) ==
                         ViewProcessResult.AcceptContinue;

            this.IsConnectAutoPW.UpdateByValue(result);

            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_auto_pw_connect_check);
            CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_cls_get_password_from_profile);

            return result;
        }

        /// <summary>
        /// CLSSend setting check, not WPA3 without profile and cannot connect if not ssid matching
        /// </summary>
        /// <returns>result of connect process</returns>
        private bool CheckSendSettingRequiredFormat()
        {
            // except wpa3 mode
            if (this.SelectedAccessPoint.Authentication == ApPassAuth.Wpa2Wpa3 ||
                this.SelectedAccessPoint.Authentication == ApPassAuth.Wpa3)
            {
                // WPA3 networks skip verification unless the PC was already on a WPA3 network
                // before CLS; the null-conditional treats an unknown previous AP as not WPA3.
                if (this.msUseCase.ApConnectedBeforeCls?.Authentication != ApPassAuth.Wpa3)
                {
                    // skip pw check
                    this.SsidCheck.UpdateByValue(InputPaswordCheckResult.SkipForWPA3);
                    return true;
                }
            }

            // Search SSID
            if (this.msUseCase.SearchSelectedSsid(this.SelectedAccessPoint) != ViewProcessResult.AcceptContinue)
            {
                // skip pw check
                this.SsidCheck.UpdateByValue(InputPaswordCheckResult.SkipForNotDetectSSID);
                return true;
            }

            // password check
            if (this.msUseCase.ConnectApForPasswordCheck(this.SelectedAccessPoint, this.ApPassword) == ViewProcessResult.AcceptContinue)
            {
                this.SsidCheck.UpdateByValue(InputPaswordCheckResult.SuccessConnect);
                return true;
            }

            // Only this path leads to the password-error state in the caller.
            return false;
        }
        #endregion

        private void GetAppAnalyzePopupName()
        {
            var pageName = string.Empty;
            // Any other ErrorState leaves the page name empty.
            switch (this.ErrorState)
            {
                case SelectSsidErrorState.Empty:
                    pageName = "2-7-23";
                    break;
                case SelectSsidErrorState.PasswordFormatError:
                    pageName = "2-7-25";
                    break;
                case SelectSsidErrorState.PasswordError:
                    pageName = "2-7-26";
                    break;
            }

            this.ShowPopupType.UpdateByValue(pageName);
            this.ShowViewContentsId.UpdateByValue(pageName);
        }
    }
}
