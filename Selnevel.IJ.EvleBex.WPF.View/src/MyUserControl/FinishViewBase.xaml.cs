/*
 * Finish-screen user control that shows an image chosen through the ImagePath dependency property,
 * then widens and focuses its end button once loaded. Setting ImagePath fires the change callback,
 * which loads that relative URI into imageCtrl. The Loaded handler then raises endButton to a
 * minimum width of 239 and gives it keyboard focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.EvleBex.WPF.View.MyUserControl
{
    /// <summary>
    /// Interaction logic for FinishViewBase.xaml
    /// </summary>
    public partial class FinishViewBase : UserControl
    {
        #region DependencyProperty

        /// <summary>
        /// 画像パスの登録
        /// </summary>
        static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePathProperty", typeof(string), typeof(FinishViewBase),
                                        new FrameworkPropertyMetadata(null,
                                                                      new PropertyChangedCallback(OnDependencyPropertyChanged))
                                                                      );
        #endregion

        #region #Properties

        /// <summary>
        /// 画像パスのプロパティ
        /// </summary>
        public string ImagePath
        {
            get
            {
                return (string)GetValue(ImagePathProperty);
            }
            set
            {
                SetValue(ImagePathProperty, value);
            }
        }
        
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FinishViewBase()
        {
            InitializeComponent();
            // Sizing and focus wait for Loaded because ActualWidth stays zero until layout has
            // run, and focus needs the button to be in the visual tree.
            this.Loaded += FinishViewBase_Loaded;
        }
        
        private void FinishViewBase_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth is the rendered size, so a button laid out 180 wide gets a fixed Width
            // of 239; a button already 239 or wider keeps its layout size.
            if (this.endButton.ActualWidth < 239)
            {
                this.endButton.Width = 239;
            }
            Keyboard.Focus(this.endButton);
        }

        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FinishViewBase view = obj as FinishViewBase;
            if (view != null)
            {
                // The property was registered under the name "ImagePathProperty", so the check
                // must use that string and not "ImagePath".
                if (e.Property.Name == "ImagePathProperty")
                {
                    // The relative URI resolves against the component's location; setting
                    // ImagePath back to null makes the Uri constructor throw here.
                    view.imageCtrl.Source = new BitmapImage(new Uri(view.ImagePath, UriKind.Relative));
                }
            }
        }

    }
}
