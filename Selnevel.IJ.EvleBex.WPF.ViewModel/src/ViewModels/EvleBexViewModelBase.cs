/*
 * Common base for the app's screen models. It ties each screen, popup and message box to a screen
 * ID for usage tracking. The constructor looks up the concrete class's own name, and the show
 * overrides look up the name of the popup or message box type, writing the ID into dedicated usage
 * properties before sending GA page view events. ShowViewContentsId is shared by all three paths,
 * so it always holds the ID of whatever was shown most recently. The shorter constructors only
 * fill in Default for the omitted skip-back or exit-button state and then chain to the full one.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
  using Selnevel.IJ.Common.Utility;
  using Selnevel.IJ.Common.Utility.ICrossModel;
  using Selnevel.IJ.Common.ViewModel.Base;
  using Selnevel.IJ.Common.ViewModel.Properties;
  using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

  /// <summary>
  /// EvleBex ViewModelのベースクラス。
  /// </summary>
  public abstract class EvleBexViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
  {
    #region プロパティ

    /// <summary>
    /// ShowScreenIdのプロパティ。
    /// </summary>
    public IUsageInfo ShowScreenId { get; } = new UsageInfo(nameof(ShowScreenId));

    /// <summary>
    /// ShowMessageBoxTypeのプロパティ。
    /// </summary>
    public IUsageInfo ShowMessageBoxType { get; } = new UsageInfo(nameof(ShowMessageBoxType));

    /// <summary>
    /// ShowPopupTypeのプロパティ。
    /// </summary>
    public IUsageInfo ShowPopupType { get; } = new UsageInfo(nameof(ShowPopupType));

    /// <summary>
    /// ShowViewContentsIdのプロパティ。
    /// </summary>
    public IUsageInfo ShowViewContentsId { get; } = new UsageInfo(nameof(ShowViewContentsId));

    #endregion

    #region コンストラクタ

    /// <summary>
    /// 引数NavigateArgs[]、SkipOnBack、ExitButtonStateのConstructorです。
    /// </summary>
    /// <param name="objectArgs">objectArgsを渡します。</param>
    /// <param name="skipBackState">back can skip screen.</param>
    /// <param name="exitButtonState">exit button state.</param>
    protected EvleBexViewModelBase(object[] objectArgs, SkipBackState skipBackState, ExitButtonState exitButtonState)
      : base(objectArgs, skipBackState, exitButtonState)
    {
      // GetType() returns the runtime subclass, so each derived screen model is keyed by its own
      // class name. If that name is missing from the dictionary, TryGetValue leaves screenid at
      // its default value, and that default is still written to both properties.
      ViewModelDictionaries.AllScreenIdDictionary.TryGetValue(GetType().Name, out var screenid);
      this.ShowScreenId.UpdateByValue(screenid);
      // Starts out equal to the screen ID. Later popups and message boxes overwrite it, while
      // ShowScreenId stays as the screen's own ID.
      this.ShowViewContentsId.UpdateByValue(screenid);
    }

    /// <summary>
    /// 引数NavigateArgs[]、SkipOnBackのConstructorです。
    /// </summary>
    /// <param name="objectArgs">objectArgsを渡します。</param>
    /// <param name="skipBackState">back can skip screen.</param>
    protected EvleBexViewModelBase(object[] objectArgs, SkipBackState skipBackState)
      : this(objectArgs, skipBackState, ExitButtonState.Default)
    {
    }

    /// <summary>
    /// 引数NavigateArgs[]、ExitButtonStateのConstructorです。
    /// </summary>
    /// <param name="objectArgs">objectArgsを渡します。</param>
    /// <param name="exitButtonState">exit button state.</param>
    protected EvleBexViewModelBase(object[] objectArgs, ExitButtonState exitButtonState)
      : this(objectArgs, SkipBackState.Default, exitButtonState)
    {
    }

    /// <summary>
    /// 引数NavigateArgs[]のConstructorです。
    /// </summary>
    /// <param name="objectArgs">objectArgsを渡します。</param>
    protected EvleBexViewModelBase(object[] objectArgs)
      : this(objectArgs, SkipBackState.Default, ExitButtonState.Default)
    {
    }

    #endregion

    #region オーバーライド メソッド

    /// <inheritdoc />
    protected override MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType)
    {
      // This overload adds no ID updates or GA events of its own here.
      return base.ShowMessageBox(messageBoxType);
    }

    /// <inheritdoc />
    protected override MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
    {
      // The key is the enum member's name as a string, so a message box type is tracked only if a
      // dictionary entry has exactly that name.
      ViewModelDictionaries.AllScreenIdDictionary.TryGetValue(messageBoxType.ToString(), out var screenid);
      this.ShowMessageBoxType.UpdateByValue(screenid);
      this.ShowViewContentsId.UpdateByValue(screenid);

      // The page view event is sent after the IDs are updated and before the message box is shown,
      // so it carries the message box's ID.
      CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_pageview);
      var result = base.ShowMessageBox(messageBoxType, message);
      // Sent only after the base call has returned, so a base call that throws gets a page view
      // event but no dialog view event.
      CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_dialogview);

      return result;
    }

    /// <inheritdoc />
    protected override void ShowPopupDialog(PopupType popupType)
    {
      // Uses the same lookup as message boxes, keyed by the popup type's name.
      ViewModelDictionaries.AllScreenIdDictionary.TryGetValue(popupType.ToString(), out var screenid);
      this.ShowPopupType.UpdateByValue(screenid);
      this.ShowViewContentsId.UpdateByValue(screenid);

      // Popups send only the page view event, unlike message boxes, which also send a dialog view
      // event.
      CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_pageview);
      base.ShowPopupDialog(popupType);
    }

    #endregion
  }
}
