/*
 * Popup that lists caution entries, each an optional wrapped message and an optional image, built
 * in code inside the contents panel. The constructor binds CautionSetList to
 * ViewData.SmartGSCautionSetList on the data context. When a new list arrives,
 * OnDependencyPropertyChanged clears the panel and rebuilds it entry by entry in list order. On
 * Loaded, popupButton receives keyboard focus.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    /// <summary>
    /// SmartGSCautionPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class SmartGSCautionPopupView : DisposableViewBase
    {
        #region DependencyProperty

        /// <summary>
        /// CautionSetListの登録
        /// </summary>
        public static readonly DependencyProperty CautionSetListProperty = RegisterDependency<List<ISmartGSCautionSet>>("CautionSetList");

        #endregion DependencyProperty

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SmartGSCautionPopupView()
        {
            // InitializeComponent must run before the binding is set, because the change callback
            // writes into contents and may fire as soon as ViewData resolves.
            InitializeComponent();

            // ポップアップのバインディング
            this.SetBinding(CautionSetListProperty, "ViewData.SmartGSCautionSetList");
            this.Loaded += SmartGSCautionPopupView_Loaded;
        }

        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
        /// <summary>
        /// View Loaded event handler.
        /// </summary>
        private void SmartGSCautionPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // Setup the focus on Ok button.
            Keyboard.Focus(this.popupButton);
        }
        /// <summary>
        /// 注意事項の表示データ
        /// </summary>
        public List<ISmartGSCautionSet> CautionSetList
        {
            get
            {
                // Returns null until the binding supplies a list, since the registered default is
                // default(T) for a reference type.
                return (List<ISmartGSCautionSet>)this.GetValue(CautionSetListProperty);
            }
            set
            {
                this.SetValue(CautionSetListProperty, value);
            }
        }

        /// <summary>
        /// 指定したパラメータで依存関係プロパティを登録します。
        /// </summary>
        /// <typeparam name="T">依存関係プロパティのタイプ。</typeparam>
        /// <param name="propertyName">依存関係プロパティの名前。</param>
        /// <returns>登録された依存関係プロパティ。</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // FrameworkPropertyMetadata の構築
            var metadata = new FrameworkPropertyMetadata(
                                default(T),   // プロパティのデフォルト値
                                new PropertyChangedCallback(OnDependencyPropertyChanged)
            );

            // 依存関係プロパティを登録し、それを返します
            return DependencyProperty.Register(
                                propertyName,       // プロパティ名
                                typeof(T),             // プロパティの値
                                typeof(SmartGSCautionPopupView),  // プロパティ値を格納するために登録された型
                                metadata            // 依存関係プロパティの FrameworkPropertyMetadata
            );
        }

        /// <summary>
        /// 依存プロパティが変更されると、呼び出されます。
        /// 依存関係プロパティ間の依存関係を演算に適用して、関連するすべての依存関係プロパティが 
        /// 正しい値に設定されるようにします。
        /// </summary>
        /// <param name="obj">それを登録した依存関係プロパティを持つDependencyObject。</param>
        /// <param name="e">指定した依存関係プロパティを特徴付けるイベントデータ。</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The new value is read back through CautionSetList rather than from e; the type check
            // skips the work for objects of any other type.
            SmartGSCautionPopupView view = obj as SmartGSCautionPopupView;
            if (view != null)
            {
                if (e.Property.Name == "CautionSetList")
                {
                    // A null list leaves the current children in place, because the clear happens
                    // only inside this check.
                    if (view.CautionSetList != null)
                    {
                        // Clearing first stops a replacement list from stacking on the old
                        // entries. Adding to or removing from the same List instance does not
                        // raise this callback; only assigning a different list does.
                        view.contents.Children.Clear();// 画面表示初期化。

                        foreach (ISmartGSCautionSet cautionSet in view.CautionSetList)
                        {
                            // A null message adds no text block, but an empty string still adds an
                            // empty one with its 20-unit bottom margin.
                            if (cautionSet.Message != null)
                            {
                                TextBlock textBlock = new TextBlock();
                                // For normal string, add the Left-to-right-Mark to every string, so the is always displayed from left to right.
                                textBlock.Text = GeneralPurposeOperator.AddStringLRM(cautionSet.Message);
                                textBlock.TextWrapping = TextWrapping.Wrap;
                                textBlock.Margin = new Thickness(0, 0, 0, 20);
                                view.contents.Children.Add(textBlock);
                            }

                            // Null and empty paths both skip the image, so an entry can show text
                            // only, image only, both, or nothing.
                            if (!string.IsNullOrEmpty(cautionSet.ImagePath))
                            {
                                BitmapImage img = new BitmapImage();
                                img.BeginInit();
                                // The one-argument Uri constructor needs an absolute path or URI,
                                // such as a full file path; a relative path makes it throw
                                // UriFormatException.
                                img.UriSource = new Uri(cautionSet.ImagePath);
                                // Setting UriSource between BeginInit and EndInit makes the bitmap
                                // load once, with its final settings.
                                img.EndInit();

                                Image image = new Image();
                                image.Source = img;
                                // Every image is forced into a 320 by 240 box whatever its source
                                // size, and is left-aligned like the text above it.
                                image.Width = 320;
                                image.Height = 240;
                                image.HorizontalAlignment = HorizontalAlignment.Left;
                                image.Margin = new Thickness(0, 0, 0, 20);
                                view.contents.Children.Add(image);
                            }
                        }
                    }
                }
            }
        }
    }
}
