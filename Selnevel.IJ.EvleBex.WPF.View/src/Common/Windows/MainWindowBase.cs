/*
 * Base of the window that hosts the wizard's pages. Navigate has the view-model factory build the
 * view model of the given name and swaps it into the page content, disposing the old one. Popups
 * go into the popup content above the focus guard layer, which blocks the page beneath. View models
 * call back through the handler interfaces, and UI work is sent through the Dispatcher. A busy
 * popup is driven by a shared stopwatch and two flags: StartProcessingViewTimer starts it,
 * ShowProcessingPopupIfNeeded polls it, and ResetProcessingViewTimer, also called by Navigate,
 * ends polling and hides the popup. The subclass supplies the content elements, the window style
 * and the busy popup.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// メインウィンドウの基底クラス
    /// </summary>
    public abstract class MainWindowBase : Window, INavigationHandler, IResourceHandler, IUIControlHandler, IUIThreadHandler
    {
        /// <summary>
        /// Set by CloseWindowAndReboot. Static, so the application can still read it after the
        /// window is gone and reboot the PC.
        /// </summary>
        public static bool IsNeedReboot { get; private set; }

        /// <summary>
        /// ViewModelを作るファクトリ
        /// </summary>
        private readonly IViewModelFactory viewModelFactory;

        // 画面遷移準備完了までにかかる時間を格納するストップウォッチ
        private readonly Stopwatch processingViewTimer = new Stopwatch();

        // ViewModelから制御するのでnetx開始前にbool値をfalseにしないといけない。
        private bool isPreparingForNavigate = false;

        // ユーザーがViewModelをロードする時間の上限値より
        // 時間かかる時に表示したafter表示コントロールが表示中かどうか
        private bool isShowProcessingPopup = false;

        // ウィンドウが閉じる処理中かどうか (閉じる処理中のウィンドウは再度閉じられない)
        private bool isClosing = false;

        /// <summary>
        /// 画面を表示するコンテンツ
        /// </summary>
        public abstract ContentControl PageContentBase { get; set; }

        /// <summary>
        /// ポップアップを表示するコンテンツ
        /// </summary>
        public abstract ContentControl PopupContentBase { get; set; }

        /// <summary>
        /// ポップアップ表示中に画面の操作を抑制するレイヤー
        /// </summary>
        protected abstract Grid FocusGuardBase { get; set; }

        /// <summary>
        /// ViewModelをロードする時間の上限値 (ミリ秒)
        /// </summary>
        protected virtual int NotifyStartTime { get; set; }

        /// <summary>
        /// ロード時間が上限値を超える時表示し続ける表示コントロールの最短表示時間 (ミリ秒)
        /// ポップアップ開始時間が上限値に達しても、ロード中のViewModelが画面遷移しなかった時
        /// 0初期化して、表示し続けるのを回避 ( このパラメーターがリセットされるまで表示し続ける )
        /// </summary>
        protected virtual int NotifyEndMinTime { get; set; }

        /// <summary>
        /// Every window gets the same culture and layout direction.
        /// </summary>
        /// <param name="viewModelFactory">ViewModelを作るファクトリ</param>
        protected MainWindowBase(IViewModelFactory viewModelFactory)
        {
            this.viewModelFactory = viewModelFactory;
            // Copies the current culture with DigitSubstitution set to None, so digits are drawn
            // as stored rather than in culture-specific native shapes.
            CultureInfo.CurrentCulture = new CultureInfo(CultureInfo.CurrentCulture.Name)
            {
                NumberFormat = { DigitSubstitution = DigitShapes.None }
            };

            // The executing language ID is compared with the right-to-left language IDs as
            // invariant decimal strings.
            if (CommonViewConstants.RTLLangIDList.Contains(CommonViewSettings.ExeLangID))
            {
                // Page and popup content inherit the window's flow direction through the
                // element tree.
                FlowDirection = FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// ウィンドウを表示して最初の画面に遷移する
        /// </summary>
        /// <returns>表示したウィンドウ</returns>
        public MainWindowBase ShowTopView()
        {
            // Show creates the window handle, so the window style is set before the first page
            // opens.
            this.Show();
            this.Navigate(this.viewModelFactory.TopViewModelName);
            return this;
        }

        /// <summary>
        /// ウィンドウのスタイルを設定する (ウィンドウハンドル生成後に呼ばれる)
        /// </summary>
        protected abstract void SetWindowStyle();

        /// <summary>
        /// 遷移中の処理中ポップアップを表示する
        /// </summary>
        protected abstract void ShowProcessingPopupDialog();

		#region Navigate

		/// <summary>
		/// VMからWindowを切り替えさせるメソッド
		/// </summary>
		/// <param name="nextViewModelName">遷移先のVM</param>
		public virtual void Navigate(string nextViewModelName)
        {
            // Blank and whitespace-only names are rejected with ArgumentNullException too, not
            // only null.
            if (string.IsNullOrWhiteSpace(nextViewModelName))
            {
                throw new ArgumentNullException(nameof(nextViewModelName));
            }
            
            // The factory builds the view model by its type name, together with the use cases it
            // needs, and hands it this window as its handler.
            var nextViewModel = this.viewModelFactory.CreateViewModel(nextViewModelName, this);
            // ストップウォッチをリセットする
            ResetProcessingViewTimer(false);

            // The reset above stops any polling loop and hides a busy popup without re-enabling
            // the exit button; the swap runs through the Dispatcher so it happens on the window's
            // thread.
            this.Dispatcher.Invoke(() =>
            {
                // 現在の画面を破棄して次の画面に切り替える
                (PageContentBase.Content as IDisposable)?.Dispose();
                // The old view model is disposed before the new one is set, and the popup and
                // guard are cleared so the new page starts unblocked.
                PageContentBase.Content = nextViewModel;
                PopupContentBase.Content = null;
                FocusGuardBase.Background = null;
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
            // Cleans up the factory first, so the first view model starts with new use cases.
            this.viewModelFactory.Cleanup();
			this.Navigate(this.viewModelFactory.TopViewModelName);
        }

        #endregion

        public void ChangeResource()
        {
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
                // The flag is static on the view model base, so setting it through the current page
                // applies to every view model, not only the current one.
                if (this.PageContentBase.Content is IViewModelBase currentViewModel)
                {
                    currentViewModel.IsEnableFocusAndDefaultInWindowContents = false;
                }

                if (this.PopupContentBase.Content == null)
                {
                    // A transparent brush makes FocusGuard, which lies above PageContent, take
                    // mouse hits and so block the page; with an open popup the guard already has
                    // its black brush and is left alone.
                    this.FocusGuardBase.Background = new SolidColorBrush(Colors.Transparent);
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
                if (PopupContentBase.Content == null)
                {
                    if (this.PageContentBase.Content is IViewModelBase currentViewModel)
                    {
                        currentViewModel.IsEnableFocusAndDefaultInWindowContents = true;
                    }

                    this.FocusGuardBase.Background = null;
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

        
        public void HidePopupDialog(bool isEnableExitButton)
        {
            // Exit is re-enabled only on request; the busy popup hidden from Navigate passes
            // false.
            if (isEnableExitButton)
            {
                EnableExitButton();
            }

            // Closeする画面をユーザーに見えないようにして
            this.DisposeAndDeletePopup();

            this.Dispatcher.Invoke(() =>
            {
                // The popup is gone, so clearing the guard unblocks the page.
                FocusGuardBase.Background = null;
                if (PageContentBase.Content is IViewModelBase currentViewModel)
                {
                    currentViewModel.IsPopupShow = false;
                }
            });
        }

        /// <summary>
        /// 表示中のポップアップを破棄して取り除く
        /// </summary>
        public void DisposeAndDeletePopup()
        {
            this.Dispatcher.Invoke(() =>
            {
                // The popup control is disposed when it implements IDisposable, then removed.
                (PopupContentBase?.Content as IDisposable)?.Dispose();
                PopupContentBase.Content = null;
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
            // NotifyStartTime or ResetProcessingViewTimer clears isPreparingForNavigate; if
            // preparation ends first, no popup is shown.
            while (isPreparingForNavigate)
            {
                if (processingViewTimer.ElapsedMilliseconds > NotifyStartTime)
                {
                    // Set before showing so a later reset knows to hold the popup for its minimum
                    // time and then hide it.
                    isShowProcessingPopup = true;
                    ShowProcessingPopupDialog();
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
                // means the minimum display time has passed. The popup stays visible until the
                // start time plus the minimum time after timing began; e.g. with a start of 1000 ms
                // and a minimum of 2000 ms, a reset at 1500 ms sleeps 1500 ms before hiding it.
                var remainTimeMilliseconds = NotifyStartTime + NotifyEndMinTime - (int) processingViewTimer.ElapsedMilliseconds;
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
                if (!this.isClosing)
                {
                    this.Close();
                }
            });
        }

        public void CloseWindowAndReboot()
        {
            //再起動したいので、IsNeedRebootをtrueにする
            IsNeedReboot = true;
            // The flag is set before closing, so anything reading it while the window closes sees
            // it set.
            RunOnUIThread(() =>
            {
                if (!this.isClosing)
                {
                    this.Close();
                }
            });
        }
        #region ウィンドウ初期化

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The window handle exists from here on, so handle-based set-up runs here before the
            // first page opens.
            base.OnSourceInitialized(e);
            this.SetWindowStyle();
        }

        #endregion

        /// <summary>
        /// ウィンドウを閉じる時に表示中の画面の終了コマンドを実行する
        /// </summary>
        public void ExecuteExitCommand()
        {
            // The window closes however the close was started, so the page records it as a quit.
            // A close request the command makes is dropped: the window is already closing, and
            // closing it again would throw.
            this.isClosing = true;
            (this.PageContentBase.Content as IViewModelBase)?.DefaultQuitButtonCommand?.Execute(null);
        }
    }
}
