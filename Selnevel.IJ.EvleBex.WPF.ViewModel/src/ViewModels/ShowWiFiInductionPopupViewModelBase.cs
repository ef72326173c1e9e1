/*
 * Base screen model that decides, during startup, whether to lead the user toward Wi-Fi, toward
 * USB, or neither. The decision comes from the abstract GetDeterminationResult and is kept in a
 * field. OnNavigatedAsync reads that field to show the Wi-Fi induction popup, the USB confirmation
 * popup, or to navigate on automatically. Commands from those popups record the chosen interface
 * on the connection use case before calling GoToNext. The Wi-Fi path also runs a pre-next step
 * that collects three flags in a fixed order.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using System.Threading.Tasks;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// Wi-Fi誘導ポップアップを表示する画面向けのViewModel基本クラス。
  /// </summary>
  public abstract class ShowWiFiInductionPopupViewModelBase : EvleBexViewModelBase
  {
    #region メンバー

    /// <summary>
    /// WiFiとUSB誘導判別結果。
    /// </summary>
    private WifiOrUsbDeterminationResult determinationResult;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// 引数1つのコンストラクタ
    /// </summary>
    /// <param name="objectArgs">引数</param>
    public ShowWiFiInductionPopupViewModelBase(object[] objectArgs)
      : base(objectArgs, SkipBackState.SkipOlderHistory)
    {
      // Both use cases are get-only properties set once here, so derived classes can use them in
      // GetDeterminationResult.
      MsConnectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
      MsInitialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();

      this.StartupProcess = () =>
      {
        // Arms the startup token with the configured timeout. Nothing else in this delegate checks
        // it.
        this.OnStartupCancelToken.CancelAfter(ViewModelSettings.TimeoutForIVEC);
        // The override is called from inside the delegate, not during construction, so it runs
        // when the startup process runs.
        this.determinationResult = this.GetDeterminationResult();
        // Always Success, whatever the determination was. The actual choice is passed on through
        // the field, not through the return value.
        return ViewProcessResult.Success;
      };

      this.WifiInfraSetupCommand = this.RegisterCommand(
        () =>
        {
          // SelectedIF is set before GoToNext, so the pre-next step and later screens see Wi-Fi
          // infrastructure as the chosen interface.
          this.MsConnectionUseCase.SelectedIF = ConnectAllIF.WifiInfra;
          // Runs PreNextProcessForSelectNWIF as the pre-next step before moving on.
          this.GoToNext(
            this.PreNextProcessForSelectNWIF,
            onPreNextCancelToken: this.OnPreNextCancelToken);
        },
        nameof(this.WifiInfraSetupCommand),
        ViewCommandType.AllwaysEnable);

      // UsbSetupCommand and ConnectByUSBCommand do the same thing: set USB as the interface and
      // move on with no pre-next step.
      this.UsbSetupCommand = this.RegisterCommand(
        () =>
        {
          this.MsConnectionUseCase.SelectedIF = ConnectAllIF.Usb;
          this.GoToNext();
        },
        nameof(this.UsbSetupCommand),
        ViewCommandType.AllwaysEnable);

      this.ConnectByUSBCommand = this.RegisterCommand(
        () =>
        {
          this.MsConnectionUseCase.SelectedIF = ConnectAllIF.Usb;
          this.GoToNext();
        },
        nameof(this.ConnectByUSBCommand),
        ViewCommandType.AllwaysEnable);

      // Leaves SelectedIF untouched, so whatever was chosen before is kept.
      this.OtherConnectIFCommand = this.RegisterCommand(
        () =>
        {
          this.GoToNext();
        },
        nameof(this.OtherConnectIFCommand),
        ViewCommandType.AllwaysEnable);

      this.OpenWebManualInPopupCommand = this.RegisterCommand(
        () =>
        {
          // Opens the interface manual page, passing the device ID.
          this.MsConnectionUseCase.OpenWebViaBrowser(WebManualType.WEB_Interface, isNeedDeviceID: true);
        },
        nameof(this.OpenWebManualInPopupCommand),
        ViewCommandType.OpenWebPage);

      // The two popup commands are executed from OnNavigatedAsync after the determination, not by
      // the user.
      this.ShowWiFiInductionPopupCommand = this.RegisterCommand(
        () =>
        {
          this.ShowPopupDialog(PopupType.WiFiInfraInduction);
        },
        nameof(this.ShowWiFiInductionPopupCommand),
        ViewCommandType.HasPermission);

      this.ShowConfirmUSBConnectPopupCommand = this.RegisterCommand(
        () =>
        {
          this.ShowPopupDialog(PopupType.USBConfirmConnectMethodSetup);
        },
        nameof(this.ShowConfirmUSBConnectPopupCommand),
        ViewCommandType.HasPermission);
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// TargetPrinterNameのプロパティ。
    /// <para>セットアップ対象プリンタのデバイス名。</para>
    /// </summary>
    public string TargetPrinterName
    {
      get
      {
        // Requires TargetPrinter to be set; if it is null, this getter throws.
        return this.MsConnectionUseCase.TargetPrinter.DeviceID;
      }
    }

    /// <summary>
    /// TargetSerialNumのプロパティ。
    /// <para>セットアップ対象プリンタのシリアル番号。</para>
    /// </summary>
    public string TargetSerialNum
    {
      get
      {
        // Has the same requirement: a null TargetPrinter makes this getter throw.
        return this.MsConnectionUseCase.TargetPrinter.SerialNumberForView;
      }
    }

    /// <summary>
    /// WifiInfraSetupCommandのプロパティ。
    /// </summary>
    public CommandExecutor WifiInfraSetupCommand { get; set; }

    /// <summary>
    /// UsbSetupCommandのプロパティ。
    /// </summary>
    public CommandExecutor UsbSetupCommand { get; set; }

    /// <summary>
    /// ConnectByUSBCommandのプロパティ。
    /// </summary>
    public CommandExecutor ConnectByUSBCommand { get; set; }

    /// <summary>
    /// OtherConnectIFCommandのプロパティ。
    /// </summary>
    public CommandExecutor OtherConnectIFCommand { get; set; }

    /// <summary>
    /// OpenWebManualInPopupCommandのプロパティ。
    /// </summary>
    public CommandExecutor OpenWebManualInPopupCommand { get; set; }

    /// <summary>
    /// ShowConfirmUSBConnectPopupCommandのプロパティ。
    /// </summary>
    internal CommandExecutor ShowConfirmUSBConnectPopupCommand { get; set; }

    /// <summary>
    /// ShowWiFiInductionPopupCommandのプロパティ。
    /// </summary>
    internal CommandExecutor ShowWiFiInductionPopupCommand { get; set; }

    /// <summary>
    /// M-Setup接続に関するユースケースを操作する。
    /// </summary>
    protected IMSetupConnectionUseCase MsConnectionUseCase { get; }

    /// <summary>
    /// M-Setupセットアップに関するユースケースを操作する。
    /// </summary>
    protected IMSetupInitialSetupUseCase MsInitialSetupUseCase { get; }

    #endregion

    #region Public Methods

    /// <inheritdoc />
    public override async Task OnNavigatedAsync()
    {
      // The field is read only after the base navigation handling has been awaited.
      await base.OnNavigatedAsync().ConfigureAwait(false);

      // Example: a subclass whose printer reports that initial setup is not done returns
      // WifiInduction and gets the Wi-Fi popup. A null from that check gives UsbInduction and the
      // USB popup. Indeterminant, or any other value, navigates on automatically.
      if (this.determinationResult == WifiOrUsbDeterminationResult.WifiInduction)
      {
        this.ShowWiFiInductionPopupCommand.Execute();
      }
      else if (this.determinationResult == WifiOrUsbDeterminationResult.UsbInduction)
      {
        this.ShowConfirmUSBConnectPopupCommand.Execute();
      }
      else
      {
        this.AutoNavigateCommand.Execute();
      }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// ViewModel固有のWifiOrUsbDeterminationResultのインスタンスを取得する。
    /// </summary>
    /// <returns>WifiOrUsbDeterminationResult</returns>
    protected abstract WifiOrUsbDeterminationResult GetDeterminationResult();

    #endregion

    #region 内部メソッド

    /// <summary>
    /// 次へ移動前処理
    /// </summary>
    /// <returns>objectの配列。
    /// [0]がIsInductionToCLSAfterSelectIF
    /// [1]がIsDeniedLocationService
    /// [2]がIsAdminAccount
    /// </returns>
    internal object PreNextProcessForSelectNWIF()
    {
      // Consumers read these values by index, so the order must stay as documented. The three use
      // case calls run each time this method is invoked, in array order, and their results are
      // stored boxed as objects.
      return new object[]
      {
        this.MsConnectionUseCase.IsInductionToCLSAfterSelectIF(),
        this.MsConnectionUseCase.IsDeniedLocationService(),
        this.MsConnectionUseCase.IsAdminAccount(),
      };
    }

    #endregion
  }
}
