/*
 * Shows a print-result screen whose visuals are driven by data-bound dependency properties: two
 * animated GIF panels, six ink image slots, a result combo box, a processing indicator and three
 * overlay states. The constructor binds each property to a path on the DataContext. Every property
 * sends its changes into one static callback, OnDependencyPropertyChanged, which dispatches on the
 * property name and updates named XAML elements and commonFooter. The caution and processing
 * overlays share popupBase, and showing either one disables the normal and connectionError areas.
 * popupBase is hidden again only once IsControlEnable finds neither overlay flag still true, while
 * combo selection changes separately toggle the footer's main button.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

using Selnevel.IJ.Common.View.Views;

using Selnevel.IJ.EvleBex.WPF.View.PopupViews;
using System.IO;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summery>
    /// SmartGSView.xaml の相互作用ロジック
    /// </summery>
    public partial class SmartGSView : UserControl, IComponentConnector
    {
        #region Dependency Property
        /// <summery>
        /// GSIJ 予測プリント実行時 使用Image
        /// </summery>
        public static readonly DependencyProperty MainAnimeImagePathProperty = RegisterDependency<String>("MainAnimeImagePath");

        /// <summery>
        /// IJKIJ 予測プリント実行時 使用Image
        /// </summery>
        public static readonly DependencyProperty IkvAnimeImagePathProperty = RegisterDependency<String>("IkvAnimeImagePath");

        /// <summery>
        /// 印刷結果を選ぶコンボボックス
        /// </summery>
        public static readonly DependencyProperty IsShowComboBoxProperty = RegisterDependency<Boolean>("IsShowComboBox");

        /// <summery>
        /// 処理中文言、ProgressBarの制御
        /// </summery>
        public static readonly DependencyProperty IsShowProcessingProperty = RegisterDependency<Boolean>("IsShowProcessing");

        /// <summary>
        /// [DependencyProperty] 5番目のインク領域の表示フラグを制御します
        /// True:Show 表示  False:Hide 非表示 null:無効
        /// </summary>
        public static readonly DependencyProperty IsFifthInkViewElementVisibleProperty = RegisterDependency<bool?>("IsFifthInkViewElementVisible");

        /// <summary>
        /// [DependencyProperty] 6番目のインク領域の表示フラグを制御します
        /// True:Show 表示  False:Hide 非表示  null:無効
        /// </summary>
        public static readonly DependencyProperty IsSixthInkViewElementVisibleProperty = RegisterDependency<bool?>("IsSixthInkViewElementVisible");

        /// <summary>
        /// IKV 1
        /// </summary>
        public static readonly DependencyProperty FirstInkViewImagePathProperty = RegisterDependency<String>("FirstInkViewImagePath");

        /// <summary>
        /// IKV 2
        /// </summary>
        public static readonly DependencyProperty SecondInkViewImagePathProperty = RegisterDependency<String>("SecondInkViewImagePath");

        /// <summary>
        /// IKV 3
        /// </summary>
        public static readonly DependencyProperty ThirdInkViewImagePathProperty = RegisterDependency<String>("ThirdInkViewImagePath");

        /// <summary>
        /// IKV 4
        /// </summary>
        public static readonly DependencyProperty FourthInkViewImagePathProperty = RegisterDependency<String>("FourthInkViewImagePath");

        /// <summary>
        /// IKV 5
        /// </summary>
        public static readonly DependencyProperty FifthInkViewImagePathProperty = RegisterDependency<String>("FifthInkViewImagePath");

        /// <summary>
        /// IKV 6
        /// </summary>
        public static readonly DependencyProperty SixthInkViewImagePathProperty = RegisterDependency<String>("SixthInkViewImagePath");

        /// <summary>
        /// IKV Next Btn　有効フラグ
        /// </summary>
        public static readonly DependencyProperty IsConfirmInkFilledStateProperty = RegisterDependency<bool>("IsConfirmInkFilledState");

        /// <summary>
        /// 印刷結果接続エラーのPopup表示Flg
        /// True:Show 表示  False:Hide 非表示 null:無効
        /// </summary>
        public static readonly DependencyProperty IsConnectionErrorProperty = RegisterDependency<bool?>("IsConnectionError");

        /// <summary>
        /// 印刷結果実行中のPopup表示Flg
        /// True:Show 表示  False:Hide 非表示 null:無効
        /// </summary>
        public static readonly DependencyProperty IsProcessingStatusProperty = RegisterDependency<bool?>("IsProcessingStatus");

        /// <summary>
        /// 状態エラーのPopup表示Flg
        /// True:Show 表示  False:Hide 非表示 null:無効
        /// </summary>
        public static readonly DependencyProperty IsCautionPopupShowProperty = RegisterDependency<bool?>("IsCautionPopupShow");
        #endregion Dependency Property

        #region Property
        /// <summary>
        /// [Property] メイン画像パス
        /// </summary>
        public string MainAnimeImagePath
        {
            get { return (string)GetValue(MainAnimeImagePathProperty); }
            set { SetValue(MainAnimeImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] 画像パス
        /// </summary>
        public string IkvAnimeImagePath
        {
            get { return (string)GetValue(IkvAnimeImagePathProperty); }
            set { SetValue(IkvAnimeImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] コンボボックス表示状態
        /// </summary>
        public bool IsShowComboBox
        {
            get { return (bool)GetValue(IsShowComboBoxProperty); }
            set { SetValue(IsShowComboBoxProperty, value); }
        }

        /// <summary>
        /// [Property] 印刷結果実行処理中表示状態
        /// </summary>
        public bool IsShowProcessing
        {
            get { return (bool)GetValue(IsShowProcessingProperty); }
            set { SetValue(IsShowProcessingProperty, value); }
        }

        /// <summary>
        /// [Property] 5番目のインク領域の表示フラグを制御します
        /// True:Show 表示  False:Hide 非表示
        /// </summary>
        public bool? IsFifthInkViewElementVisible
        {
            get { return (bool?)GetValue(IsFifthInkViewElementVisibleProperty); }
            set { SetValue(IsFifthInkViewElementVisibleProperty, value); }
        }

        /// <summary>
        /// [Property]  6番目のインク領域の表示フラグを制御します
        /// True:Show 表示  False:Hide 非表示
        /// </summary>
        public bool? IsSixthInkViewElementVisible
        {
            get { return (bool?)GetValue(IsSixthInkViewElementVisibleProperty); }
            set { SetValue(IsSixthInkViewElementVisibleProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 1
        /// </summary>
        public string FirstInkViewImagePath
        {
            get { return (string)GetValue(FirstInkViewImagePathProperty); }
            set { SetValue(FirstInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 2
        /// </summary>
        public string SecondInkViewImagePath
        {
            get { return (string)GetValue(SecondInkViewImagePathProperty); }
            set { SetValue(SecondInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 3
        /// </summary>
        public string ThirdInkViewImagePath
        {
            get { return (string)GetValue(ThirdInkViewImagePathProperty); }
            set { SetValue(ThirdInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 4
        /// </summary>
        public string FourthInkViewImagePath
        {
            get { return (string)GetValue(FourthInkViewImagePathProperty); }
            set { SetValue(FourthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 5
        /// </summary>
        public string FifthInkViewImagePath
        {
            get { return (string)GetValue(FifthInkViewImagePathProperty); }
            set { SetValue(FifthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [Property] IKV 6
        /// </summary>
        public string SixthInkViewImagePath
        {
            get { return (string)GetValue(SixthInkViewImagePathProperty); }
            set { SetValue(SixthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// [DependencyProperty] IKV 次へボタンの有効無効状態
        /// </summary>
        public bool IsConfirmInkFilledState
        {
            get { return (bool)GetValue(IsConfirmInkFilledStateProperty); }
            set { SetValue(IsConfirmInkFilledStateProperty, value); }
        }

        /// <summary>
        /// 印刷結果接続エラーのPopup表示Flg
        /// True:Show 表示  False:Hide 非表示
        /// </summary>
        public bool? IsConnectionError
        {
            // The stored default is null, so this reads null until the binding supplies a value,
            // and null is the state the callback leaves untouched.
            get { return GetValue(IsConnectionErrorProperty) as bool?; }
            set { SetValue(IsConnectionErrorProperty, value); }
        }

        /// <summary>
        /// 印刷結果実行中のPopup表示Flg
        /// True:Show 表示  False:Hide 非表示
        /// </summary>
        public bool? IsProcessingStatus
        {
            get { return GetValue(IsProcessingStatusProperty) as bool?; }
            set { SetValue(IsProcessingStatusProperty, value); }
        }

        /// <summary>
        /// 状態エラーのPopup表示Flg
        /// True:Show 表示  False:Hide 非表示
        /// </summary>
        public bool? IsCautionPopupShow
        {
            get { return GetValue(IsCautionPopupShowProperty) as bool?; }
            set { SetValue(IsCautionPopupShowProperty, value); }
        }
        #endregion Property

        #region Constructor
        /// <summary>
        /// <see cref="SmartGSView"/>クラスの新しいインスタンスを初期化します
        /// </summary>
        public SmartGSView()
        {
            //リソースXAMLを読込む
            InitializeComponent();

            // imagePath(定数)
            SetBinding(MainAnimeImagePathProperty, "ViewData.MainAnimeImagePathStr");
            // Bindings are set after InitializeComponent because any value they deliver runs
            // OnDependencyPropertyChanged, which writes to named elements such as popupBase and
            // processing that exist only once the XAML is loaded.
            SetBinding(IkvAnimeImagePathProperty, "ViewData.IkvAnimeImagePathStr");

            // IsShowComboBox,IsShowProcessing (Dependency)
            SetBinding(IsShowProcessingProperty, "ViewData.IsShowProcessing");
            // These two flags and the two image paths above read through ViewData on the
            // DataContext, while every binding below uses a path directly on the DataContext, so a
            // new binding has to match the level where its source lives.
            SetBinding(IsShowComboBoxProperty, "ViewData.IsShowComboBox");

            // Popup表示フラグ (Dependency)
            SetBinding(IsConnectionErrorProperty, "IsConnectionError");
            // Popup flags default to null, so until the bound source produces true or false the
            // callback leaves the overlays and frames as they are.
            SetBinding(IsProcessingStatusProperty, "IsProcessingStatus");
            SetBinding(IsCautionPopupShowProperty, "IsCautionPopupShow");

            // Dependency
            SetBinding(IsConfirmInkFilledStateProperty, "IsConfirmInkFilledState");
            // The fifth and sixth slot flags collapse rather than hide their element, so a false
            // value removes the slot from layout.
            SetBinding(IsFifthInkViewElementVisibleProperty, "IsFifthInkViewElementVisible");
            SetBinding(IsSixthInkViewElementVisibleProperty, "IsSixthInkViewElementVisible");
            // Each path is loaded into its image slot by the callback only when the file exists.
            SetBinding(FirstInkViewImagePathProperty, "FirstInkViewImagePath");
            SetBinding(SecondInkViewImagePathProperty, "SecondInkViewImagePath");
            SetBinding(ThirdInkViewImagePathProperty, "ThirdInkViewImagePath");
            SetBinding(FourthInkViewImagePathProperty, "FourthInkViewImagePath");
            SetBinding(FifthInkViewImagePathProperty, "FifthInkViewImagePath");
            SetBinding(SixthInkViewImagePathProperty, "SixthInkViewImagePath");
        }
        #endregion Constructor

        #region DependencyPropert Event
        /// <summery>
        /// 依存関係プロパティ登録。
        /// </summery>
        /// <typeparam name="T">依存関係プロパティの型</typeparam>
        /// <param name="propertyName">依存関係プロパティ名</param>
        /// <returns>依存関係プロパティ</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Each property is registered with default(T) as its default, so strings start null,
            // bool starts false and bool? starts null, and all share OnDependencyPropertyChanged.
            // WPF calls that callback only when the effective value changes, so a bound value
            // equal to the default, such as false for IsShowComboBox, does not run it and the
            // elements keep their XAML state.
            return DependencyProperty.Register(
                propertyName,
                typeof(T),
                typeof(SmartGSView),
                new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summery>
        /// 依存関係プロパティ変更イベント。
        /// </summery>
        /// <param name="obj">依存関係プロパティ名</param>
        /// <param name="e">descriptor</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so the instance is recovered from obj and each
            // block checks e.Property.Name, meaning at most one branch runs per change. The
            // getters used below already return the new value at this point.
            SmartGSView ctrl = obj as SmartGSView;
            if (ctrl != null)
            {
                // 予測印刷実行時の画像処理
                if (e.Property.Name == "MainAnimeImagePath")
                {
                    // The panel is emptied first so a new path replaces the running animation
                    // instead of stacking a second one; a null path leaves the panel empty.
                    ctrl.mainAnimeImage.Children.Clear();
                    if (ctrl.MainAnimeImagePath != null)
                    {
                        AnimationGIFControl src = new AnimationGIFControl
                        {
                            AnimationPath = ctrl.MainAnimeImagePath,
                        };
                        ctrl.mainAnimeImage.Children.Add(src);
                    }
                }

                if (e.Property.Name == "IkvAnimeImagePath")
                {
                    // Same replace-on-change handling as the main animation, applied to the
                    // ikvAnimeImage panel.
                    ctrl.ikvAnimeImage.Children.Clear();
                    if (ctrl.IkvAnimeImagePath != null)
                    {
                        AnimationGIFControl src = new AnimationGIFControl
                        {
                            AnimationPath = ctrl.IkvAnimeImagePath,
                        };
                        ctrl.ikvAnimeImage.Children.Add(src);
                    }
                }

                if (e.Property.Name == "IsShowComboBox")
                {
                    // Showing the combo box also shows the placeholder comboDefault and disables
                    // the footer main button until ComboBox_SelectionChanged sees a selection.
                    // Hidden, not Collapsed, keeps both elements' layout space reserved.
                    if (ctrl.IsShowComboBox == true)
                    {
                        ctrl.comboDefault.Visibility = Visibility.Visible;
                        ctrl.comboBoxGrid.Visibility = Visibility.Visible;
                        ctrl.commonFooter.IsMainButtonEnable = false;
                    }
                    else
                    {
                        ctrl.comboDefault.Visibility = Visibility.Hidden;
                        ctrl.comboBoxGrid.Visibility = Visibility.Hidden;
                        ctrl.commonFooter.IsMainButtonEnable = true;
                    }
                }

                if (e.Property.Name == "IsShowProcessing")
                {
                    // The processing text and progress bar always change together; Hidden keeps
                    // the layout stable while they are off.
                    if (ctrl.IsShowProcessing == true)
                    {
                        ctrl.processingStr.Visibility = Visibility.Visible;
                        ctrl.progressBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ctrl.processingStr.Visibility = Visibility.Hidden;
                        ctrl.progressBar.Visibility = Visibility.Hidden;
                    }
                }

                if (e.Property.Name == "FirstInkViewImagePath")
                {
                    // The image is replaced only when the path is non-null and File.Exists finds
                    // it; otherwise the previous Source stays. new Uri(string) accepts only
                    // absolute URIs, so the bound path has to be an absolute file path. Example:
                    // changing the path to a file that does not exist keeps showing the old image.
                    if (ctrl.FirstInkViewImagePath != null && File.Exists(ctrl.FirstInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.FirstInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.firstIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "SecondInkViewImagePath")
                {
                    // Same load rule as the first slot, targeting secondIkvImage.
                    if (ctrl.SecondInkViewImagePath != null && File.Exists(ctrl.SecondInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.SecondInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.secondIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "ThirdInkViewImagePath")
                {
                    // Same load rule, targeting thirdIkvImage.
                    if (ctrl.ThirdInkViewImagePath != null && File.Exists(ctrl.ThirdInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.ThirdInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.thirdIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "FourthInkViewImagePath")
                {
                    // Same load rule, targeting fourthIkvImage.
                    if (ctrl.FourthInkViewImagePath != null && File.Exists(ctrl.FourthInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.FourthInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.fourthIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "FifthInkViewImagePath")
                {
                    // Same load rule, targeting fifthIkvImage, which shows only while
                    // fiveInkElement is not collapsed.
                    if (ctrl.FifthInkViewImagePath != null && File.Exists(ctrl.FifthInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.FifthInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.fifthIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "SixthInkViewImagePath")
                {
                    // Same load rule, targeting sixthIkvImage inside sixInkElement.
                    if (ctrl.SixthInkViewImagePath != null && File.Exists(ctrl.SixthInkViewImagePath))
                    {
                        BitmapImage commonSrc = new BitmapImage();
                        commonSrc.BeginInit();
                        commonSrc.UriSource = new Uri(ctrl.SixthInkViewImagePath);
                        commonSrc.EndInit();
                        ctrl.sixthIkvImage.Source = commonSrc;
                    }
                }

                if (e.Property.Name == "IsFifthInkViewElementVisible")
                {
                    // Three states: true shows the fifth slot, false collapses it so it no longer
                    // reserves space, and null, the default, leaves whatever visibility the
                    // element already has.
                    if (ctrl.IsFifthInkViewElementVisible == true)
                    {
                        ctrl.fiveInkElement.Visibility = Visibility.Visible;
                    }
                    else if (ctrl.IsFifthInkViewElementVisible == false)
                    {
                        ctrl.fiveInkElement.Visibility = Visibility.Collapsed;
                    }
                }

                if (e.Property.Name == "IsSixthInkViewElementVisible")
                {
                    // Same three-state rule for the sixth slot's sixInkElement.
                    if (ctrl.IsSixthInkViewElementVisible == true)
                    {
                        ctrl.sixInkElement.Visibility = Visibility.Visible;
                    }
                    else if (ctrl.IsSixthInkViewElementVisible == false)
                    {
                        ctrl.sixInkElement.Visibility = Visibility.Collapsed;
                    }
                }

                if (e.Property.Name == "IsConfirmInkFilledState")
                {
                    // IsConfirmInkFilledState is a plain bool, so the else-if branch covers every
                    // false value. On true, FocusSetting drops keyboard focus and the footer main
                    // button stops being default, default-focused and in priority mode; going back
                    // to false restores all three. The starting false matches the default, so the
                    // footer keeps its XAML settings until the first true.
                    if (ctrl.IsConfirmInkFilledState == true)
                    {
                        FocusSetting(ctrl);
                        ctrl.commonFooter.IsDefaultFocusOnMain = false;
                        ctrl.commonFooter.IsMainButtonDefault = false;
                        ctrl.commonFooter.IsPriorityMode = false;
                    }
                    else if (ctrl.IsConfirmInkFilledState == false)
                    {
                        ctrl.commonFooter.IsDefaultFocusOnMain = true;
                        ctrl.commonFooter.IsMainButtonDefault = true;
                        ctrl.commonFooter.IsPriorityMode = true;
                    }
                }

                // フレームタイプ処理
                if (e.Property.Name == "IsConnectionError")
                {
                    // The connectionError and normal frames are swapped as a pair so exactly one
                    // of them is visible; null leaves both as they are.
                    if (ctrl.IsConnectionError == true)
                    {
                        ctrl.connectionError.Visibility = Visibility.Visible;
                        ctrl.normal.Visibility = Visibility.Hidden;
                    }
                    else if (ctrl.IsConnectionError == false)
                    {
                        ctrl.connectionError.Visibility = Visibility.Hidden;
                        ctrl.normal.Visibility = Visibility.Visible;
                    }
                }

                if (e.Property.Name == "IsProcessingStatus")
                {
                    // True builds a fresh ProcessingPopupView in the processing panel and raises
                    // the shared overlay. On false, SmartGSHidePopupProcess runs before the panel
                    // is cleared and hides popupBase only when IsCautionPopupShow is not also
                    // true. Example: with both flags true, setting this one to false empties the
                    // processing panel but leaves popupBase up and the frames disabled for the
                    // caution popup.
                    if (ctrl.IsProcessingStatus == true)
                    {
                        ProcessingPopupView processingPopupView = new ProcessingPopupView
                        {
                        };
                        ctrl.processing.Children.Add(processingPopupView);
                        ctrl.SmartGSShowPopupProcess();
                    }
                    else if (ctrl.IsProcessingStatus == false)
                    {
                        ctrl.SmartGSHidePopupProcess();
                        ctrl.processing.Children.Clear();
                    }
                }

                if (e.Property.Name == "IsCautionPopupShow")
                {
                    // Mirror of the processing popup, using SmartGSCautionPopupView in the caution
                    // panel and the same popupBase, so closing the caution popup leaves the
                    // overlay up while IsProcessingStatus is still true.
                    if (ctrl.IsCautionPopupShow == true)
                    {
                        SmartGSCautionPopupView smartGSCautionPopupView = new SmartGSCautionPopupView
                        {
                        };
                        ctrl.caution.Children.Add(smartGSCautionPopupView);
                        ctrl.SmartGSShowPopupProcess();
                    }
                    else if (ctrl.IsCautionPopupShow == false)
                    {
                        ctrl.SmartGSHidePopupProcess();
                        ctrl.caution.Children.Clear();
                    }
                }
            }
        }

        private static void FocusSetting(SmartGSView ctrl)
        {
            // Focus inside the footer's focus scope is pointed at the scope element itself, or
            // null when the scope is not an IInputElement. Keyboard focus is then cleared, so no
            // footer button keeps focus once the confirm state turns on.
            var focusScope = FocusManager.GetFocusScope(ctrl.commonFooter);
            FocusManager.SetFocusedElement(focusScope, focusScope as IInputElement);
            Keyboard.ClearFocus();
        }
        #endregion DependencyPropert Event

        #region ComboBox Event
        /// <summery>
        /// 2019/11/07 STEP1 C_CN_003 COMBOBOX制御実装対応
        /// </summery>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match only confirms the sender is a ComboBox; the state read is the
            // named comboBox's SelectedIndex. -1 means nothing is selected, so the placeholder
            // returns and the main button is disabled, and any index of 0 or more hides the
            // placeholder and enables the button.
            if (sender is ComboBox self)
            {
                if (comboBox.SelectedIndex == -1)
                {
                    comboDefault.Visibility = Visibility.Visible;
                    commonFooter.IsMainButtonEnable = false;
                }
                else
                {
                    comboDefault.Visibility = Visibility.Hidden;
                    commonFooter.IsMainButtonEnable = true;
                }
            }
        }
        #endregion ComboBox Event

        #region PopupWindowProcess
        /// <summary>
        /// Smart GS画面Popupは表示時処理
        /// </summary>
        private void SmartGSShowPopupProcess()
        {
            // Shows the shared overlay and disables both frames beneath it so they take no input
            // while a popup is up.
            popupBase.Visibility = Visibility.Visible;
            connectionError.IsEnabled = false;
            normal.IsEnabled = false;
        }

        /// <summary>
        /// Smart GS画面Popupは閉じる時処理
        /// </summary>
        private void SmartGSHidePopupProcess()
        {
            // Both popups share popupBase, so it is hidden and the frames re-enabled only when
            // IsControlEnable reports no popup flag still true; otherwise the call does nothing.
            if (this.IsControlEnable())
            {
                popupBase.Visibility = Visibility.Hidden;
                connectionError.IsEnabled = true;
                normal.IsEnabled = true;
            }
        }

        /// <summary>
        /// Popupの表示の有無無を問い合わせる
        /// </summary>
        /// <returns> 無い場合true 有る場合false </returns>
        private bool IsControlEnable()
        {
            // True only when neither IsCautionPopupShow nor IsProcessingStatus is true; null and
            // false both count as closed. Example: caution null and processing false gives true,
            // while caution true and processing false gives false.
            return IsCautionPopupShow == true || IsProcessingStatus == true ? false : true;
        }
        #endregion PopupWindowProcess
    }
}
