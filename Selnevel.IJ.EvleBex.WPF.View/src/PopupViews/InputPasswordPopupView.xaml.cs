/*
 * Code-behind for a password popup that keeps a masked PasswordBox and an unmasked TextBox holding
 * the same text, with a checkbox choosing which one is visible. A bool dependency property, bound
 * to the "IsCheckingPassword" path of the data context, disables both boxes and the checkbox while
 * it is true. The text handler rejects input with characters outside printable ASCII by restoring
 * the other box's value, then copies the accepted value across. On load, the SSID value text is
 * sized to fill what a fixed 560-unit width leaves after its label.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Text.RegularExpressions;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews
{
    using System.Diagnostics;
    using Selnevel.IJ.Common.View.Views;

    /// <summary>
    /// InputPasswordPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class InputPasswordPopupView : DisposableViewBase
    {
        #region <-- 依存関係プロパティ定義 -->

        /// <summary>
        /// パスワード入力中 : 依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty IsCheckingPasswordProperty = InputPasswordPopupView.RegisterDependency<bool>("IsCheckingPassword");

        /// <summary>
        /// 依存関係プロパティの登録管理
        /// </summary>
        /// <param name="propertyName">依存関係プロパティ名</param>
        /// <typeparam name="T">依存関係プロパティの型</typeparam>
        /// <returns>依存関係プロパティ</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // default(T) makes the bool property start as false, and every property registered
            // here shares one static change callback, which tells properties apart by name.
            return DependencyProperty.Register(propertyName, typeof(T), typeof(InputPasswordPopupView), new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summary>
        /// 依存関係プロパティの値の変更を処理する
        /// </summary>
        /// <param name="obj">プロパティ設定先のオブジェクト</param>
        /// <param name="e">プロパティの変更イベント引数</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so the instance comes from the argument; anything
            // other than this view is ignored.
            InputPasswordPopupView viewWork = obj as InputPasswordPopupView;

            if (viewWork != null)
            {
                if (e.Property.Name == "IsCheckingPassword")
                {
                    // The getter already returns the new value at this point, so it matches
                    // e.NewValue.
                    if (viewWork.IsCheckingPassword)
                    {
                        // パスワードボックス コントロール(マスク無し) / パスワードボックス コントロール(マスク有り) / パスワード表示チェックボックス コントロール 非活性
                        viewWork.maskPass.IsEnabled = false;
                        viewWork.unMaskPass.IsEnabled = false;
                        viewWork.checkBox.IsEnabled = false;
                    }
                    else
                    {
                        // パスワードボックス コントロール(マスク無し) / パスワードボックス コントロール(マスク有り) / パスワード表示チェックボックス コントロール 活性
                        viewWork.maskPass.IsEnabled = true;
                        viewWork.unMaskPass.IsEnabled = true;
                        viewWork.checkBox.IsEnabled = true;
                    }
                }
            }
        }
        #endregion <-- 依存関係プロパティ定義 -->

        #region プロパティ(パブリック)
        /// <summary>
        /// SSID と接続しパスワード入力中
        /// </summary>
        public bool IsCheckingPassword
        {
            get
            {
                return (bool)this.GetValue(InputPasswordPopupView.IsCheckingPasswordProperty);
            }

            set
            {
                this.SetValue(InputPasswordPopupView.IsCheckingPasswordProperty, value);
            }
        }
        #endregion プロパティ(パブリック)

        /// <summary>
        /// コンストラクタ
        /// </summary>
        #region コンストラクタ
        public InputPasswordPopupView()
        {
            // Must run first so that gifAnimation and the other named controls exist before the
            // lines below use them.
            this.InitializeComponent();

            // プロパティとコントロールのバーディング
            this.SetBinding(InputPasswordPopupView.IsCheckingPasswordProperty, "IsCheckingPassword");

            // The GIF is found relative to the running executable's folder, not the working
            // directory; an exe in C:\App gives C:\App\Resources\GIF\SmallProcessing.gif.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resources", "GIF", "SmallProcessing.gif");

            // Sizing waits for Loaded because ActualWidth stays 0 until layout has run.
            this.Loaded += InputPasswordPopupView_Loaded;
        }
        #endregion コンストラクタ

        /// <summary>
        /// パスワード入力コントロールのロードイベント
        /// </summary>
        /// <param name="sender">ロードイベント指定先オブジェクト</param>
        /// <param name="e">ロードイベント引数</param>
        private void InputPasswordPopupView_Loaded(object sender, RoutedEventArgs e)
        {
            // A label 160 units wide leaves the SSID text 400 units.
            this.ssidDynamicText.Width = 560d - this.ssidStaticText.ActualWidth;
        }

        /// <summary>
        /// Disposeメソッド : Managedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeManagedResources()
        {
        }

        /// <summary>
        /// Disposeメソッド : Unmanagedリソース 解放用オーバーライド
        /// </summary>
        protected override void DisposeUnmanagedResources()
        {
        }

        #region イベントハンドラ

        /// <summary>
        /// チェックボックス チェック/非チェック
        /// </summary>
        /// <param name="sender">チェックボックス表示依存オプジェクト</param>
        /// <param name="e">チェック変更イベント引数</param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
                var ckBox = sender as CheckBox;
                if (ckBox != null)
                {
                    // IsChecked is bool?, so a null third state counts as unchecked and shows the
                    // masked box.
                    if (ckBox.IsChecked == true)
                    {
                        // パスワードボックス コントロール(マスク無し) / 表示
                        // パスワードボックス コントロール(マスク有り) / 非表示
                        this.unMaskPass.Visibility = Visibility.Visible;
                        // Hidden, unlike Collapsed, keeps the box's layout space, so surrounding
                        // controls do not shift when the checkbox toggles.
                        this.maskPass.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // パスワードボックス コントロール(マスク無し) / 非表示
                        // パスワードボックス コントロール(マスク有り) / 表示
                        this.unMaskPass.Visibility = Visibility.Hidden;
                        this.maskPass.Visibility = Visibility.Visible;
                    }
                }
        }

        /// <summary>
        /// PC～プリンター 接続用SSID パスワード表示(マスク無し) ボックスの変更イベント
        /// </summary>
        /// <param name="sender">パスワード表示(マスク無し) コントロール</param>
        /// <param name="e">テキスト変更イベント引数</param>
        private void UnMaskPass_TextChanged(object sender, RoutedEventArgs e)
        {
            // パスワードボックスがマスク無しの場合
            if (sender is TextBox)
            {
                // The pattern matches any character outside space to tilde (0x20–0x7E); "abc"
                // passes, while "abあ" is replaced by the masked box's value, which still holds the
                // previous accepted text because syncing happens only below.
                if (!string.IsNullOrEmpty(this.unMaskPass.Text) &&
                    Regex.IsMatch(this.unMaskPass.Text, @"[^ -~]"))
                {
                    // 半角英数字以外の場合は、パスワードボックス(マスク有り)の値を設定
                    this.unMaskPass.Text = this.maskPass.Password;
                }

                // The inequality guard stops the handlers from bouncing: setting Password raises
                // the masked box's change event, which returns here with equal values and does
                // nothing.
                if (this.maskPass.Password != unMaskPass.Text)
                {
                    // パスワード表示(マスク無し) の値を、パスワード入力(マスク有り) に設定
                    this.maskPass.Password = this.unMaskPass.Text;
                }
            }
            else
            {
                // パスワードボックスがマスク有りの場合
                if (sender is PasswordBox)
                {
                    // Same rule in the other direction: a non-ASCII password is reverted to the
                    // unmasked box's text, the last accepted value.
                    if (!string.IsNullOrEmpty(this.maskPass.Password) &&
                        Regex.IsMatch(this.maskPass.Password, @"[^ -~]"))
                    {
                        // 半角英数字以外の場合は、パスワードボックス(マスク無し)の値を設定してから変更処理
                        this.maskPass.Password = this.unMaskPass.Text;
                    }

                   // Guarded for the same reason, since setting Text raises TextChanged on the
                   // unmasked box.
                   if (this.unMaskPass.Text != maskPass.Password)
                    {
                        // パスワード入力(マスク有り) の値を、パスワード表示(マスク無し) に設定する
                        this.unMaskPass.Text = this.maskPass.Password;
                    }
                }
            }
        }
        #endregion イベントハンドラ
    }
}
