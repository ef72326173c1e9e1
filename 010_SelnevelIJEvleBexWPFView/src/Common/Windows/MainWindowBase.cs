/*
 * Hosts the wizard's pages. Navigate finds a view model by its type name, builds the use cases it
 * needs and swaps it into PageContent, disposing the old one. Popups go into PopupContent above
 * the FocusGuard layer, which blocks the page beneath. View models call back through the handler
 * interfaces, and UI work is sent through the Dispatcher. A busy popup is driven by a shared
 * stopwatch and two flags: StartProcessingViewTimer starts it, ShowProcessingPopupIfNeeded polls
 * it, and ResetProcessingViewTimer, also called by Navigate, ends polling and hides the popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.AppAnalyze;
using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Factories;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Utility;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window, INavigationHandler, IResourceHandler, IPopupHandler, IUIControlHandler, IUIThreadHandler
    {
        /// <summary>
        /// Name of the first view model, which OnSourceInitialized navigates to; it must be set
        /// before the window is shown, since Navigate throws on a null or blank name.
        /// </summary>
        public string VmNameOnCreateWindow { get; internal set; }
        
        /// <summary>
        /// EvleBexUseCase作るメソッドを持つファクトリクラス
        /// </summary>
        public Func<IEnumerable<Type>, IEnumerable<object>> CreateEvleBexUseCaseList { get; set; } = EvleBexUseCaseFactory.CreateEvleBexUseCaseList;
        
        /// <summary>
        /// EvleBexUseCaseFactoryのCleanupメソッドに該当
        /// </summary>
        public Action CleanupEvleBexUseCaseFactory { get; set; } = EvleBexUseCaseFactory.Cleanup;
                
        /// <summary>
        /// EvleBexUseCaseFactoryのCreateViewModelメソッドを想定した。引数は同じ
        /// </summary>
        public Func<Type, MainWindow, IEnumerable<object>, ViewModelBase> CreateViewModel { get; set; } =
            (type, window, list) => ViewModelFactory.CreateInstance(type, window, list);
        
        /// <summary>
        /// ViewModelとそれを生成するのに必要なMSetupUseCaseの辞書
        /// </summary>
        public IReadOnlyDictionary<Type, IEnumerable<Type>> VmMsUseCaseDictionary { get; set; } = AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary;

        // 画面遷移準備完了までにかかる時間を格納するストップウォッチ
        private readonly Stopwatch processingViewTimer = new Stopwatch();

        // ViewModelをロードする時間の上限値
        private readonly int notifyStartTime = AppConstants.NotifyNavigateProcessingStartTime;

        // ViewModelから制御するのでnetx開始前にbool値をfalseにしないといけない。
        private bool isPreparingForNavigate = false;

        // ユーザーがViewModelをロードする時間の上限値より
        // 時間かかる時に表示したafter表示コントロールが表示中かどうか
        private bool isShowProcessingPopup = false;

        // ロード時間が上限値を超える時表示し続ける表示コントロールで
        // ポップアップ開始時間が上限値に達しても、ロード中のViewModelが画面遷移しなかった時
        // 0初期化して、表示し続けるのを回避 ( このパラメーターがリセットされるまで表示し続ける )
        private readonly int notifyEndMinTime;

        /// <summary>
        /// Also chained by the other two constructors, so every window gets the same culture,
        /// layout direction and usage logging.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // The busy popup stays visible until this many milliseconds after timing began; e.g.
            // with a start of 1000 ms and a span of 2000 ms, a reset at 1500 ms sleeps 1500 ms
            // before hiding it.
            notifyEndMinTime = notifyStartTime + AppConstants.NotifyNavigateProcessingTimespan;
            // Copies the current culture with DigitSubstitution set to None, so digits are drawn
            // as stored rather than in culture-specific native shapes.
            CultureInfo.CurrentCulture = new CultureInfo(CultureInfo.CurrentCulture.Name)
            {
                NumberFormat = { DigitSubstitution = DigitShapes.None }
            };

            // The LCID string is null only when Resources.Culture is null; then the app-wide
            // language setting decides, otherwise the resource culture's LCID does, both compared
            // to ArabicLangID as invariant decimal strings.
            if (Properties.Resources.Culture?.LCID.ToString(CultureInfo.InvariantCulture) == null)
            {
                if (AppSettingHandler.CurrentLangID == AppConstants.ArabicLangID)
                {
                    // Page and popup content inherit the window's flow direction through the
                    // element tree.
                    FlowDirection = FlowDirection.RightToLeft;
                }
            }
            else
            {
                if (Properties.Resources.Culture.LCID.ToString(CultureInfo.InvariantCulture) == AppConstants.ArabicLangID)
                {
                    FlowDirection = FlowDirection.RightToLeft;
                }
            }

            // Records the window's DPI and screen size for usage logging.
            AlmUsageInfo.CreateAndUpdate(AlmTags.FontSize, WindowStyler.GetWindowDPI(this));
            AlmUsageInfo.CreateAndUpdate(AlmTags.ScreenSize, WindowStyler.GetScreenSize(this));
        }

        //EvleBexPatch用
        public MainWindow(string vmNameOnShow) : this()
        {
            // Runs after the base constructor, so OnSourceInitialized later navigates to this view
            // model.
            VmNameOnCreateWindow = vmNameOnShow;
        }
        
        /// <summary>
        /// Unitの作るのを依存性注入できるコンストラクター
        /// </summary>
        /// <param name="createEvleBexUseCaseList"></param>
        /// <param name="createViewModel"></param>
        /// <param name="vmMsUseCaseDictionary"></param>
        /// <param name="cleanupEvleBexUseCaseFactory"></param>
        public MainWindow(Func<IEnumerable<Type>, IEnumerable<object>> createEvleBexUseCaseList,
        Func<Type, MainWindow, IEnumerable<object>, ViewModelBase> createViewModel, 
        IReadOnlyDictionary<Type, IEnumerable<Type>> vmMsUseCaseDictionary, Action cleanupEvleBexUseCaseFactory = null)
            : this()
        {
            // The base constructor has already run, so culture and logging set-up are kept; these
            // assignments replace the default factories and dictionary with the given ones.
            CreateEvleBexUseCaseList = createEvleBexUseCaseList;
            CleanupEvleBexUseCaseFactory = cleanupEvleBexUseCaseFactory;
            CreateViewModel = createViewModel;
            VmMsUseCaseDictionary = vmMsUseCaseDictionary;
        }

		#region Navigate

		/// <summary>
		/// VMからWindowを切り替えさせるメソッド
		/// </summary>
		/// <param name="nextViewModelName">遷移先のVM</param>
		public void Navigate(string nextViewModelName)
        {
            // Blank and whitespace-only names are rejected with ArgumentNullException too, not
            // only null.
            if (string.IsNullOrWhiteSpace(nextViewModelName))
            {
                throw new ArgumentNullException(nameof(nextViewModelName));
            }
            
            // Matches by short type name, so the first key whose Name equals the argument wins; a
            // name with no matching key makes First throw InvalidOperationException.
            var nextViewModelType = VmMsUseCaseDictionary.First(pair => pair.Key.Name == nextViewModelName).Key;
            var msUseCases = VmMsUseCaseDictionary[nextViewModelType];
            // The use-case objects listed for this view model are created first and handed to the
            // factory, so the view model receives them ready-made.
            var msUseCaseList = CreateEvleBexUseCaseList(msUseCases);
            var nextViewModel = CreateViewModel(nextViewModelType, this, msUseCaseList);
            // The screen is reported to analytics before the page is actually shown.
            CrossModelHandler.CollectAndSendGaScreen(nextViewModelName);
            // ストップウォッチをリセットする
            ResetProcessingViewTimer(false);

            // The reset above stops any polling loop and hides a busy popup without re-enabling
            // the exit button; the swap runs through the Dispatcher so it happens on the window's
            // thread.
            this.Dispatcher.Invoke(() =>
            {
                // 現在の画面を破棄して次の画面に切り替える
                (PageContent.Content as ViewModelBase)?.Dispose();
                // The old view model is disposed before the new one is set, and the popup and
                // guard are cleared so the new page starts unblocked.
                PageContent.Content = nextViewModel;
                PopupContent.Content = null;
                FocusGuard.Background = null;
                isShowProcessingPopup = false;
            });
            // Runs after the swap, so the new view model is already PageContent; its result is not
            // awaited here.
            nextViewModel.OnNavigatedAsync();
        }

        /// <summary>
        /// このメソッドはSetupPatchApp用のメソッドです。
        /// </summary>
        public void NavigateToTop()
        {
            // Cleans up the use-case factory first, then opens the first view model of the static
            // dictionary; that name must also be a key in VmMsUseCaseDictionary, which Navigate
            // searches.
            this.CleanupEvleBexUseCaseFactory();
            var toTopName = AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary.First().Key.Name;
			this.Navigate(toTopName);
        }

        #endregion

        public void ChangeResource()
        {
        }

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            // The dialog screen is logged first; if the dispatcher operation is cancelled, the
            // default MessageBoxReturnType is returned.
            CrossModelHandler.CollectAndSendGaScreen(ScreenDictionaries.DlgKeyName(messageBoxType));
            return this.RunOnUIThread(() => EvleBexMessageBox.Show(this, messageBoxType, message));
        }

        public void ShowPopupWindow()
        {
        }

        
        /// <summary>
        /// 本体とダイアログの操作抑制
        /// </summary>
        public void DisableAllControls()
        {
            this.Dispatcher.Invoke(() =>
            {
                // The flag is static on ViewModelBase, so it applies to every view model, not only
                // the current one.
                ViewModelBase.IsEnableFocusAndDefaultInWindowContents = false;

                if (this.PopupContent.Content == null)
                {
                    // A transparent brush makes FocusGuard, which lies above PageContent, take
                    // mouse hits and so block the page; with an open popup the guard already has
                    // its black brush and is left alone.
                    this.FocusGuard.Background = new SolidColorBrush(Colors.Transparent);
                }
            });
        }

        
        public void DisableExitButton()
        {
            this.Dispatcher.Invoke(() =>
            {
                WindowStyler.DisableExitOperation(this);
            });
        }

        
        public void EnableAllControls()
        {
            RunOnUIThread(() =>
            {
                // With a popup open nothing is re-enabled, so the page stays blocked until
                // HidePopupDialog clears the guard.
                if (PopupContent.Content == null)
                {
                    ViewModelBase.IsEnableFocusAndDefaultInWindowContents = true;
                    this.FocusGuard.Background = null;
                }
            });
        }


        public void EnableExitButton()
        {
            this.Dispatcher.Invoke(() =>
            {
                WindowStyler.EnableExitOperation(this);
            });
        }

        
        public void ShowPopupDialog(PopupType popupType)
        {
            // Exit is disabled before the lookup, so it stays disabled even when the popup type
            // has no entry and nothing is shown.
            DisableExitButton();

            this.Dispatcher.Invoke(() =>
            {
                if (!AppDictionaries.PopupTypeDictionary.TryGetValue(popupType, out var t)) return;
                var dialog = Activator.CreateInstance(t) as System.Windows.Controls.UserControl;
                // The popup shares the page's view model as its DataContext, so its bindings act
                // on the current page.
                dialog.DataContext = PageContent.Content;
                PopupContent.Content = dialog;
                // The black guard covers the page behind the popup and takes its mouse input.
                FocusGuard.Background = new SolidColorBrush(Colors.Black);

                if (PageContent.Content is ViewModelBase currentViewModel)
                {
                    currentViewModel.IsPopupShow = true;
                }
                CrossModelHandler.CollectAndSendGaScreen(ScreenDictionaries.DlgKeyName(popupType));
            });
        }

        
        public void HidePopupDialog(bool isEnableExitButton)
        {
            // Exit is re-enabled only on request; the busy popup hidden from Navigate passes
            // false.
            if (isEnableExitButton)
            {
                EnableExitButton();
            }

            this.Dispatcher.Invoke(() =>
            {
                // Closeする画面をユーザーに見えないようにして
                (PopupContent?.Content as IDisposable)?.Dispose();
                // The popup control is disposed when it implements IDisposable, then removed and
                // the guard cleared, which unblocks the page.
                PopupContent.Content = null;
                FocusGuard.Background = null;
                if (PageContent.Content is ViewModelBase currentViewModel)
                {
                    currentViewModel.IsPopupShow = false;
                }
            });
        }

        /// <summary>
        /// 画面遷移時間を計算するストップウォッチスタートの
        /// イニシャライズを行うメソッド
        /// </summary>
        public void StartProcessingViewTimer()
        {
            // Keeps a second call from restarting timing while a navigation is already being
            // prepared.
            if (isPreparingForNavigate) return;
            processingViewTimer.Start();
            isPreparingForNavigate = true;
        }

        /// <summary>
        /// 画面遷移時間のストップウォッチを見て
        /// 遷移時間が上限値以上に超えられたら、ProcessingViewを表示する
        /// </summary>
        public void ShowProcessingPopupIfNeeded()
        {
            // Blocks the calling thread, polling every 10 ms until the timer passes
            // notifyStartTime or ResetProcessingViewTimer clears isPreparingForNavigate; if
            // preparation ends first, no popup is shown.
            while (isPreparingForNavigate)
            {
                if (processingViewTimer.ElapsedMilliseconds > notifyStartTime)
                {
                    // Set before showing so a later reset knows to hold the popup for its minimum
                    // time and then hide it.
                    isShowProcessingPopup = true;
                    //標準で PopupType.PROCESS を使用するようにする
                    ShowPopupDialog(PopupType.PROCESS);
                    return;
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// 画面遷移時間のストップウォッチをリセットして初期化を行うメソッド
        /// </summary>
        public void ResetProcessingViewTimer(bool isEnableExitButton)
        {
            // Clearing this ends any ShowProcessingPopupIfNeeded loop on its next pass.
            isPreparingForNavigate = false;
            if (isShowProcessingPopup)
            {
                // Elapsed time is read before the stopwatch is reset; a zero or negative remainder
                // means the minimum display time has passed.
                var remainTimeMilliseconds = notifyEndMinTime - (int) processingViewTimer.ElapsedMilliseconds;
                if (remainTimeMilliseconds > 0)
                {
                    System.Threading.Thread.Sleep(remainTimeMilliseconds);
                }
                HidePopupDialog(isEnableExitButton);
                isShowProcessingPopup = false;
            }

            // Stops and zeroes the stopwatch so the next start times from zero.
            processingViewTimer.Reset();
        }

        public void RunOnUIThread(Action action)
        {
            //渡されたActionをUIスレッドで実行する。
            try
            {
                // Invoke runs the action synchronously on the UI thread and waits; a cancelled
                // operation is dropped silently.
                this.Dispatcher.Invoke(action);
            }
            catch (TaskCanceledException)
            {
                // キャンセルされた場合は何もしない
            }
        }

        public T RunOnUIThread<T>(Func<T> func)
        {
            try
            {
                // On cancellation callers get default(T) instead of a real result.
                return this.Dispatcher.Invoke(func);
            }
            catch (TaskCanceledException)
            {
                return default(T);
            }
        }

        public void CloseWindow()
        {
            RunOnUIThread(() =>
            {
                // Close must run on the window's own thread, so it goes through the dispatcher.
                this.Close();
            });
        }

        public void CloseWindowAndReboot()
        {
            //再起動したいので、App.IsNeedRebootをtrueにする
            App.IsNeedReboot = true;
            // The flag is set before closing, so anything reading it while the window closes sees
            // it set.
            RunOnUIThread(() =>
            {
                this.Close();
            });
        }
        #region ウィンドウ初期化

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The window handle exists from here on, so handle-based set-up runs here before the
            // first page opens.
            base.OnSourceInitialized(e);
            WindowStyler.SetApplicationWindowHandleToAppModelSettings(this);
            WindowStyler.HideCaptionButton(this);
            WindowStyler.DisableScaling(this);

            // MainWindowのInitializeができた際のViewModelを起動する
            this.Navigate(VmNameOnCreateWindow);
        }

        #endregion
    }
}
