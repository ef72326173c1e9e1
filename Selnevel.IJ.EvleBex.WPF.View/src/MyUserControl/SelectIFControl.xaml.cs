/*
 * Radio-style choice for one connection interface, shown as a text label beside an image, whose
 * checked state can follow a SelectedIF value in the data context. It can be built in two ways.
 * The parameterless constructor relies on RadioButtonText and ImagePath being set before Loaded,
 * when the handler copies them into the label and image. The SupportIF constructor fills the label
 * and image at once and binds IsCheckedRadio two-way to SelectedIF through an EnumBooleanConverter
 * keyed on the matching ConnectIF name. Only the second path creates that binding.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Selnevel.IJ.Common.View.Converter;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View.MyUserControl
{
    public partial class SelectIFControl : DirectionFocusUserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectIFControl()
        {
            InitializeComponent();
            // Only this constructor subscribes to Loaded, so RadioButtonText and ImagePath have an
            // effect only on controls built this way.
            this.Loaded += SelectIFWirelessControl_Loaded;
        }

        /// <summary>
        /// オーバーロードコンストラクタ
        /// </summary>
        public SelectIFControl(SupportIF supportIF)
        {
            // No Loaded handler is attached here, so the label and image set by SetUIForIF are not
            // overwritten from the plain properties later.
            InitializeComponent();

            // インターフェースによってUIを変更する
            this.SetUIForIF(supportIF);
        }

        /// <summary>
        /// 無線IFの選択コントロールロード
        /// </summary>
        private void SelectIFWirelessControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ラジオボタンのテキスト設定
            this.radioButtonText.Text = this.RadioButtonText;

            // 画像の設定
            this.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(this.ImagePath, UriKind.Relative));
        }

        #region 依存プロパティ

        /// <summary>
        /// Registered through RegisterDependency, which gives it a default of false, so an unbound
        /// control starts unchecked.
        /// </summary>
        public static readonly DependencyProperty IsCheckedRadioProperty = RegisterDependency<bool>("IsCheckedRadio");

        #endregion

        #region プロパティ

        /// <summary>
        /// ラジオボタンが選択されたかどうか
        /// </summary>
        public bool IsCheckedRadio
        {
            get
            {
                return (bool)this.GetValue(IsCheckedRadioProperty);
            }
            set
            {
                this.SetValue(IsCheckedRadioProperty, value);
            }
        }

        /// <summary>
        /// ラジオボタンのテキスト
        /// </summary>
        public string RadioButtonText
        {
            // A plain auto-property, not a dependency property: it is read once in the Loaded
            // handler, and later changes do not update the label.
            get;
            set;
        }

        /// <summary>
        /// 画像のパス
        /// </summary>
        public string ImagePath
        {
            // Read once on Loaded as a relative URI, so it must be set before the control loads; a
            // null value makes the Uri constructor throw at that point.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// インターフェースによってUIを変更する
        /// </summary>
        /// <param name="supportIF">サポートIF</param>
        private void SetUIForIF(SupportIF supportIF)
        {
            // The path SelectedIF is resolved against the DataContext, and TwoWay lets a change to
            // IsCheckedRadio flow back to SelectedIF through the converter.
            Binding binding = new Binding("SelectedIF")
            {
                Mode = BindingMode.TwoWay,
                Converter = new EnumBooleanConverter()
            };
            // The converter parameter is the ConnectIF name as a string, for example "Wifi", which
            // must match SelectedIF's value for the radio to show as checked.
            if (supportIF == SupportIF.Wifi)
            {
                binding.ConverterParameter = ConnectIF.Wifi.ToString();
                this.radioButtonText.Text = Properties.Resources.MSID_LABEL_009;
                this.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/PNG/SelectIFWirelessInfra.png", UriKind.Relative));
            }
            else if (supportIF == SupportIF.WiredLan)
            {
                binding.ConverterParameter = ConnectIF.WiredLan.ToString();
                this.radioButtonText.Text = Properties.Resources.MSID_LABEL_010;
                this.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/PNG/SelectIFWired.png", UriKind.Relative));
            }
            else if (supportIF == SupportIF.Usb)
            {
                binding.ConverterParameter = ConnectIF.Usb.ToString();
                this.radioButtonText.Text = Properties.Resources.MSID_LABEL_011;
                this.image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("../Resources/PNG/SelectIFUSB.png", UriKind.Relative));
            }
            // For a SupportIF value outside the three branches, the binding is still set but
            // without a ConverterParameter, and the label and image keep whatever the XAML gave
            // them.
            this.SetBinding(IsCheckedRadioProperty, binding);
        }

        /// <summary>
        /// DependencyPropertyを作成する
        /// </summary>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // IsCheckedRadio gets an explicit default of false; any other name falls through to
            // default(T), which for bool is also false.
            if (propertyName == "IsCheckedRadio")
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFControl),
                    new FrameworkPropertyMetadata(false));
            }
            return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFControl),
                new FrameworkPropertyMetadata(default(T)));
        }
    }
}
